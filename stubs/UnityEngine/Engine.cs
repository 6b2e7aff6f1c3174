// Stand-in for the Unity player: holds the scenes and prefabs that the host in example/ builds, runs its frames and passes on its taps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Repeat
		{
			public MonoBehaviour target;
			public string method;
			public float next, rate;
		}

		internal static List<Transform> roots = new List<Transform>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Repeat> invokes = new List<Repeat>();
		internal static float time;
		internal static int levelToLoad = -1;
		static List<string> sceneNames = new List<string>();
		static List<Action> sceneBuilders = new List<Action>();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<(GameObject, CircleCollider2D)> inside = new HashSet<(GameObject, CircleCollider2D)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static int sceneIndex { get; private set; }
		public static string sceneName { get { return sceneNames[sceneIndex]; } }

		/// <summary>The order of registration is the build index.</summary>
		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders.Add(build);
		}

		/// <summary>A prefab is in no scene: Find, Start and Update never see it.</summary>
		public static void AddPrefab(string path, GameObject prefab)
		{
			roots.Remove(prefab.transform);
			prefabs[path] = prefab;
		}

		internal static GameObject Prefab(string path) { return prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null; }

		internal static int SceneIndex(string name) { return sceneNames.IndexOf(name); }

		public static void LoadScene(int index)
		{
			// Objects of the old scene are dropped with no OnDestroy call, and Remove calls none
			// either, whereas Unity sends OnDestroy to the scripts of destroyed objects and of an
			// unloaded scene.
			roots.Clear();
			invokes.Clear();
			started.Clear();
			inside.Clear();
			EventSystem.current = null;
			sceneIndex = index;
			sceneBuilders[index]();
		}

		/// <summary>The objects active in the hierarchy, in hierarchy order.</summary>
		public static IEnumerable<GameObject> Scene() { return roots.ToArray().SelectMany(Walk); }

		static IEnumerable<GameObject> Walk(Transform transform)
		{
			if (!transform.gameObject.activeSelf)
				yield break;
			yield return transform.gameObject;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject found in Walk(child))
					yield return found;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (; type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
						yield return field;
		}

		static bool Live(MonoBehaviour behaviour) { return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy; }

		static void Call(Component target, string name, params object[] args)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
				methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// <summary>Runs one frame of the given length: Start where due, triggers, Update, repeating invokes, then destroys and a level load.</summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			List<MonoBehaviour> behaviours = Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours)
				if (Live(behaviour) && started.Add(behaviour))
					Call(behaviour, "Start");
			Triggers();
			foreach (MonoBehaviour behaviour in behaviours)
				if (Live(behaviour) && started.Contains(behaviour))
					Call(behaviour, "Update");
			foreach (Repeat repeat in invokes.ToArray())
				for (; !repeat.target.destroyed && repeat.next <= time; repeat.next += repeat.rate)
					Call(repeat.target, repeat.method);
			EndOfStep();
		}

		/// <summary>
		/// Only the moving body's scripts get OnTriggerEnter2D, no OnTriggerExit2D is ever sent,
		/// and any CircleCollider2D acts as a trigger by centre distance alone. Unity also messages
		/// the trigger object's scripts and needs isTrigger set.
		/// </summary>
		static void Triggers()
		{
			List<GameObject> all = Scene().ToList();
			List<CircleCollider2D> circles = all.SelectMany(g => g.components.OfType<CircleCollider2D>()).ToList();
			foreach (GameObject body in all.Where(g => g.GetComponent<Rigidbody2D>() != null))
				foreach (CircleCollider2D circle in circles)
				{
					if (!circle.enabled || Vector2.Distance(body.transform.position, circle.transform.position) > circle.radius)
						inside.Remove((body, circle));
					else if (inside.Add((body, circle)))
						foreach (MonoBehaviour behaviour in body.components.OfType<MonoBehaviour>().ToList())
							Call(behaviour, "OnTriggerEnter2D", circle);
				}
		}

		/// <summary>A tap on an interactable Button selects it while its onClick runs; on another object with an enabled Collider2D it clears the selection and sends OnMouseDown.</summary>
		public static void Tap(GameObject target)
		{
			Button button = target.GetComponent<Button>();
			Collider2D collider = target.GetComponent<Collider2D>();
			if (button != null && button.interactable)
			{
				if (EventSystem.current)
					EventSystem.current.currentSelectedGameObject = target;
				button.onClick.Invoke();
			}
			else if (button == null && collider != null && collider.enabled)
			{
				if (EventSystem.current)
					EventSystem.current.currentSelectedGameObject = null;
				foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
					Call(behaviour, "OnMouseDown");
			}
			EndOfStep();
		}

		static void EndOfStep()
		{
			foreach (Object obj in toDestroy.ToArray())
				Remove(obj);
			toDestroy.Clear();
			if (levelToLoad >= 0)
			{
				int index = levelToLoad;
				levelToLoad = -1;
				LoadScene(index);
			}
		}

		static void Remove(Object obj)
		{
			if (obj is Component component)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
			else if (obj is GameObject gameObject)
			{
				MarkDestroyed(gameObject);
				Transform parent = gameObject.transform.parent;
				(parent == null ? roots : parent.children).Remove(gameObject.transform);
			}
		}

		static void MarkDestroyed(GameObject gameObject)
		{
			gameObject.destroyed = true;
			gameObject.components.ForEach(c => c.destroyed = true);
			gameObject.transform.children.ForEach(t => MarkDestroyed(t.gameObject));
		}
	}
}
