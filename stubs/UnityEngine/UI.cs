// Stand-in for Unity's UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: only the members that src/ and example/ call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		public GameObject currentSelectedGameObject;

		/// <summary>
		/// current is set here as soon as one is built, whereas Unity sets it when an EventSystem
		/// is enabled.
		/// </summary>
		public EventSystem() { current = this; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }

	public class Image : Behaviour
	{
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
		public Image image { get { return GetComponent<Image>(); } }
	}
}
