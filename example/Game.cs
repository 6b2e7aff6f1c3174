// The host: builds the scenes and prefabs in code (scene files and art are not here), runs the frames and passes on the player's taps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ProgressBar;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Every entry point is static. Main runs the game interactively, and Setup, Command and Screen can
/// also be called on their own. Setup has to come first, because the scenes and prefabs must be
/// registered before Engine.LoadScene.
/// </summary>
public static class Game
{
	/// <summary>
	/// One frame of game time. Command's wait turns seconds into a count of these, so "wait 1" runs
	/// 60 frames.
	/// </summary>
	public const float FrameTime = 1 / 60f;
	/// <summary>
	/// Set by the first Setup so that a later call returns at once; without it the scenes would be
	/// registered again after the first ten, under the same names.
	/// </summary>
	static bool ready;

	public static void Main()
	{
		Setup();
		// Build index 0 is MainMenu because Setup registers it first; LevelSelect is 1, and
		// Level01 to Level08 are 2 to 9.
		Engine.LoadScene(0);
		// One frame runs before the first screen is printed so that every Start method of the main
		// menu has already run.
		Engine.Frame(FrameTime);
		Console.WriteLine(Screen());
		string line;
		// Each input line is one command followed by a fresh screen, and the loop ends when the
		// input stream ends.
		while ((line = Console.ReadLine()) != null)
		{
			Command(line);
			Console.WriteLine(Screen());
		}
	}

	public static void Setup()
	{
		if (ready)
			return;
		ready = true;
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("LevelSelect", LevelSelect);
		for (int n = 1; n <= 8; n++)
		{
			// The for variable is shared by all iterations, so each lambda needs its own copy;
			// otherwise every scene would build level 9, the value n holds once the loop ends.
			int level = n;
			Engine.AddScene("Level0" + n, () => Level(level));
		}
		Prefabs();
	}

	/// <summary>Objects above y 30 are off the screen: not shown and not tapped.</summary>
	static IEnumerable<GameObject> OnScreen() { return Engine.Scene().Where(g => g.transform.position.y < 30); }

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int k = 1;
		// A tap takes an optional third word k that picks the k-th on-screen object of that name
		// in hierarchy order. k stays 1 when the word is absent, and a third word that is not a
		// number falls through to the unknown-command reply. A k of 0 or less picks the first
		// match, since Skip with a negative count skips nothing.
		if (words.Length >= 2 && words[0] == "tap" && (words.Length == 2 || words.Length == 3 && int.TryParse(words[2], out k)))
		{
			GameObject target = OnScreen().Where(g => g.name == words[1]).Skip(k - 1).FirstOrDefault();
			if (target == null)
			{
				Console.WriteLine("no " + words[1] + " on the screen");
				return;
			}
			Engine.Tap(target);
			// The tap gets one frame so that anything it created, or any level it loaded, has its
			// Start and first Update run before the screen is shown.
			Engine.Frame(FrameTime);
		}
		else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			// The frame count is seconds / FrameTime, rounded: "wait 0.5" runs 30 frames, "wait
			// 0.005" runs none, and a negative wait runs nothing.
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
				Engine.Frame(FrameTime);
		}
		else
			Console.WriteLine("unknown command: " + line);
	}

	public static string Screen()
	{
		List<string> lines = new List<string> { "scene: " + Engine.sceneName };
		foreach (GameObject g in OnScreen())
		{
			// Text wins over TextMesh. An empty string still counts as text, so an empty label
			// such as txt_money is listed as its name followed by a space.
			string text = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMesh>()?.text;
			Image image = g.GetComponent<Image>();
			// Objects without text are listed only if they carry a Button, a BuildingScript or a
			// SaleSignScript, so panels, waypoints and stoppers stay out.
			if (text == null && g.GetComponent<Button>() == null && g.GetComponent<BuildingScript>() == null && g.GetComponent<SaleSignScript>() == null)
				continue;
			string line = g.name + (text == null ? "" : " " + text);
			// The colour is added only when it differs from white in some channel, printed as
			// "colour (r, g, b, a)".
			if (image != null && !image.color.Equals(Color.white))
				line += " colour " + image.color;
			lines.Add(line);
		}
		// "music" appears while any on-screen AudioSource is enabled and has playOnAwake set. The
		// level's music object qualifies by default, while customers clear playOnAwake in their
		// prefab.
		if (OnScreen().Any(g => g.GetComponent<AudioSource>() is AudioSource audio && audio.playOnAwake && audio.enabled))
			lines.Add("music");
		return string.Join("\n", lines);
	}

	/// <summary>
	/// x and y are world coordinates: the object is placed first and then parented with its world
	/// position kept, so its local position becomes the offset from the parent.
	/// </summary>
	static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		g.transform.position = new Vector3(x, y, 0);
		g.transform.SetParent(parent, true);
		return g;
	}

	static Transform Panel(string name, Transform parent) { return Obj(name, parent).transform; }

	static void Txt(Transform parent, string name, string text) { Obj(name, parent, 0, 0, typeof(Text)).GetComponent<Text>().text = text; }

	/// <summary>
	/// The label goes into a Text on the button's own object, which is what Screen prints after the
	/// name.
	/// </summary>
	static void Btn(Transform parent, string name, string label, UnityAction click)
	{
		GameObject g = Obj(name, parent, 0, 0, typeof(Image), typeof(Button), typeof(Text));
		g.GetComponent<Text>().text = label;
		g.GetComponent<Button>().onClick.AddListener(click);
	}

	/// <summary>The cost, fee and customers that GameManager fills in.</summary>
	static void InfoTexts(Transform panel, string prefix)
	{
		// Makes three empty texts named prefix_txt_cost, prefix_txt_fee and prefix_txt_customer,
		// for example pinf_txt_fee.
		foreach (string field in new string[] { "cost", "fee", "customer" })
			Txt(panel, prefix + "_txt_" + field, "");
	}

	static void Switches(Transform parent, Action<bool> sound, Action<bool> music)
	{
		Btn(parent, "btn_soundOn", "Sound on", () => sound(true));
		Btn(parent, "btn_soundOff", "Sound off", () => sound(false));
		Btn(parent, "btn_musicOn", "Music on", () => music(true));
		Btn(parent, "btn_musicOff", "Music off", () => music(false));
	}

	static void MainMenu()
	{
		MenuManager menu = Obj("MenuManager", null).AddComponent<MenuManager>();
		Transform canvas = Panel("Canvas", null);
		Btn(canvas, "btn_play", "Play", menu.StartGame);
		Switches(canvas, menu.SoundToggle, menu.MusicToggle);
		Btn(canvas, "btn_rate", "Rate", menu.btnRateGame);
	}

	static void LevelSelect()
	{
		LevelSelectManager select = Obj("LevelSelectManager", null).AddComponent<LevelSelectManager>();
		Transform canvas = Panel("Canvas", null);
		for (int n = 1; n <= 8; n++)
		{
			int level = n;
			// Buttons level_001 to level_008 pass 1 to 8, and the copy named level keeps each
			// lambda from seeing the final loop value.
			Btn(canvas, "level_00" + n, "Level " + n, () => select.LoadLevel(level));
		}
		Btn(canvas, "btn_back", "Back", select.ExitToMenu);
	}

	/// <summary>
	/// Reads a private table from a GameManager made with new, outside any object, so the shop
	/// prefabs take the same numbers the game uses. If the field is renamed, GetField returns null
	/// and this line throws.
	/// </summary>
	static int[,] Table(string name) { return (int[,])typeof(GameManager).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(new GameManager()); }

	static void Prefabs()
	{
		int[,] customers = Table("BinaMusteriler"), fees = Table("BinaUcretler");
		for (int type = 1; type <= 9; type++)
			for (int update = 1; update <= 3; update++)
			{
				// This builds 27 prefabs, one per type 1 to 9 and upgrade 1 to 3. For example,
				// bina_03_2 gets buildTypeID 2 and takes row 2, column 1 of each table.
				GameObject shop = Obj("bina_0" + type + "_" + update, null, 0, 0, typeof(SpriteRenderer), typeof(BoxCollider2D));
				BuildingScript building = shop.AddComponent<BuildingScript>();
				building.buildTypeID = building.buildPublicType = type - 1;
				building.buildUpdate = update;
				building.maxCustomer = customers[type - 1, update - 1];
				building.buildFee = fees[type - 1, update - 1];
				building.buildWaitTime = 6;
				// The child circle half a unit below the shop is the trigger that customers, who
				// carry a Rigidbody2D, enter; the engine checks only CircleCollider2D for
				// triggers.
				Obj("bina_trigger", shop.transform, 0, -0.5f, typeof(CircleCollider2D));
				Obj("bina_info", shop.transform, 0, 0, typeof(TextMesh));
				Obj("bina_barbg", shop.transform, 0, 0.6f, typeof(SpriteRenderer));
				Obj("bina_bar", shop.transform, 0, 0.6f, typeof(SpriteRenderer));
				// AddPrefab takes the root out of the scene, and its children with it, so the
				// template itself never gets Start or Update; only copies made by Instantiate run.
				Engine.AddPrefab("prefabs/" + shop.name, shop);
			}
		Engine.AddPrefab("prefabs/construction", Obj("construction", null, 0, 0, typeof(SpriteRenderer), typeof(AutoDestroy)));
		Engine.AddPrefab("prefabs/salesign", Obj("salesign", null, 0, 0, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(SaleSignScript)));
		GameObject error = Obj("errormsg", null);
		Txt(error.transform, "txt_error", "");
		Engine.AddPrefab("prefabs/errormsg", error);
		GameObject customer = Obj("customer", null, 0, 0, typeof(CharacterScript), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(AudioSource));
		customer.GetComponent<AudioSource>().playOnAwake = false;
		Obj("moneybar", customer.transform, 0, 0.5f, typeof(SpriteRenderer));
		Engine.AddPrefab("prefabs/customer", customer);
	}

	static void Level(int n)
	{
		GameManager gm = Obj("GameManager", null).AddComponent<GameManager>();
		StopperManager sm = Obj("StopperManager", null).AddComponent<StopperManager>();
		InGameUIManager ui = Obj("InGameUIManager", null).AddComponent<InGameUIManager>();
		Obj("EventSystem", null, 0, 0, typeof(EventSystem));
		Obj("customers", null);
		Obj("buildings", null);
		// The music object keeps the default playOnAwake, which is what puts "music" on the
		// screen.
		ui.audioSource = Obj("music", null, 0, 0, typeof(AudioSource));

		// Level n lasts n + 2 days of 8 + 2n customers with 40 + 10n each, and asks 300n.
		gm.levelNum = n;
		// Worked example for level 3: a goal of 900 and 5 days of 14 customers, each with a budget
		// of 70.
		gm.goalOfTheLevel = 300 * n;
		gm.gunMusteri = Enumerable.Repeat(8 + 2 * n, n + 2).ToArray();
		gm.CustomerBudgets = Enumerable.Repeat(40 + 10 * n, n + 2).ToArray();
		// Two routes of three waypoints each, matching the waypoint objects made below, and four
		// places, matching the four lots.
		gm.waypointNums = new int[] { 3, 3 };
		gm.PlaceCount = 4;
		// This resolves to the customer prefab registered by Setup; without Setup it would be
		// null.
		gm.characters = new GameObject[] { (GameObject)Resources.Load("prefabs/customer", typeof(GameObject)) };

		Transform canvas = gm.canvas = Panel("Canvas", null);
		Txt(canvas, "txt_money", "");
		Txt(canvas, "txt_day", "");
		Btn(canvas, "btn_startDay", "Start day", gm.GunBaslat);
		Btn(canvas, "btn_pause", "Pause", ui.PauseToggle);
		// Buttons btn_speed_000 to btn_speed_003 pass 0 to 3, each lambda holding its own copy s.
		for (int speed = 0; speed <= 3; speed++)
		{
			int s = speed;
			Btn(canvas, "btn_speed_00" + s, s + "x", () => gm.SetGameSpeed(s));
		}
		Btn(canvas, "btn_places", "Shops", gm.EvListe);
		Btn(canvas, "btn_stoppers", "Stoppers", gm.StopperListe);
		GameObject goal = Obj("GoalBarObject", canvas, 0, 0, typeof(Image), typeof(Text));
		ProgressRadialBehaviour bar = goal.AddComponent<ProgressRadialBehaviour>();
		bar.ProgressSpeed = 0.5f;
		bar.TriggerOnComplete = true;
		// The private field is set by reflection so that the radial bar writes into the goal
		// object's own Text, which Screen then lists under GoalBarObject. A renamed field makes
		// GetField return null and this line throw.
		typeof(ProgressRadialBehaviour).GetField("m_AttachedText", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(bar, goal.GetComponent<Text>());

		Transform panel = Panel("panel_placeList", canvas);
		for (int type = 0; type < 9; type++)
		{
			int t = type;
			// Buttons btn_evkur0 to btn_evkur8 pass 0 to 8, the same numbering as buildTypeID.
			Btn(panel, "btn_evkur" + t, "Shop " + (t + 1), () => gm.EvKur(t));
		}
		panel = Panel("panel_confirmDialog", canvas);
		InfoTexts(panel, "pinf");
		Btn(panel, "pconf_btn_ok", "Buy", gm.EvOnayla);
		Btn(panel, "pconf_btn_cancel", "Cancel", gm.UpdateIptal);
		panel = Panel("panel_update", canvas);
		InfoTexts(panel, "pupdate");
		Btn(panel, "pupdate_btn_ok", "Upgrade", gm.UpdateOnay);
		Btn(panel, "pupdate_btn_sell", "Sell", gm.SatisOnay);
		Btn(panel, "pupdate_btn_cancel", "Cancel", gm.UpdateIptal);
		panel = Panel("panel_sell", canvas);
		Btn(panel, "psell_btn_sell", "Sell", gm.SatisOnay);
		Btn(panel, "psell_btn_cancel", "Cancel", gm.UpdateIptal);
		Txt(Panel("panel_stoppers", canvas), "pstp_txt", "Stoppers");
		Txt(Panel("panel_stopperConfirm", canvas), "pstpconf_txt", "Place the stopper?");
		Txt(Panel("panel_sil", canvas), "psil_txt", "Remove?");

		panel = Panel("panel_levelEnd", canvas);
		Txt(panel, "txtheader_complete", "Level complete");
		Panel("plend_gobj_comp", panel);
		Txt(panel, "txtheader_fail", "Level failed");
		Panel("plend_gobj_fail", panel);
		Txt(panel, "plend_txt_cdays", "");
		Txt(panel, "plend_txt_mearned", "");
		Txt(panel, "plend_txt_lgoal", "");
		Btn(panel, "plend_btn_menu", "Menu", ui.ExitToMenu);
		Btn(panel, "plend_btn_restart", "Restart", ui.RestartLevel);
		// Level 8 gets no next-level button, because Setup registers no ninth level scene.
		if (n < 8)
			Btn(panel, "plend_btn_next", "Next level", () => ui.LoadLevel(n + 1));

		Transform pause = Panel("panel_pausescreen", canvas);
		panel = Panel("imgpause_main", pause);
		Switches(panel, ui.SoundToggle, ui.MusicToggle);
		Btn(panel, "pause_btn_resume", "Resume", ui.PauseToggle);
		Btn(panel, "pause_btn_exit", "Exit", ui.ExitMenuConfirm);
		Btn(panel, "pause_btn_restart", "Restart", ui.RestartLevelConfirm);
		panel = Panel("imgpause_exitmenu", pause);
		Txt(panel, "pexit_txt", "Exit to the menu?");
		Btn(panel, "pexit_btn_yes", "Yes", ui.ExitToMenu);
		Btn(panel, "pexit_btn_no", "No", ui.PauseMain);
		panel = Panel("imgpause_restartlevel", pause);
		Txt(panel, "prestart_txt", "Restart the level?");
		Btn(panel, "prestart_btn_yes", "Yes", ui.RestartLevel);
		Btn(panel, "prestart_btn_no", "No", ui.PauseMain);

		// The town: route R runs along y = 4(R - 1), through the trigger circles of lots 2R - 2 and 2R - 1.
		for (int route = 1; route <= 2; route++)
			for (int point = 0; point < 3; point++)
				Obj("waypoint_" + route + "_00" + point, null, 7 * (point - 1), 4 * (route - 1));
		// The icons' parent stands at y 60, above the y 30 cut, so no lot icon is shown or
		// tappable while the parent stays there.
		Transform icons = Obj("saleicons", null, 0, 60).transform;
		// Stopper arrays are indexed by lot, with one entry for each of the four lots.
		sm.stoppers = new Transform[4];
		sm.stopperCapacity = new int[] { 2, 2, 2, 2 };
		sm.stopperWaitTimes = new float[] { 3, 3, 3, 3 };
		for (int lot = 0; lot < 4; lot++)
		{
			// Even lots sit on the left (x -3) and odd lots on the right (x 3); lots 0 and 1 use
			// road y 0 and lots 2 and 3 use y 4. An icon is placed at world y 54.5 plus its road,
			// so lot 3's icon lands at (3, 58.5), which is local (3, -1.5) under saleicons.
			float x = lot % 2 == 0 ? -3 : 3, road = 4 * (lot / 2);
			Obj("lot_" + lot, icons, x, 60 + road + 0.5f - 6, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(SaleSignScript)).GetComponent<SaleSignScript>().buildPos = lot;
			Obj("bback_" + lot, null, x - 1, road);
			// Exactly one lot per level gets a stopper: lot n % 4, placed two units below its
			// road. For example, level 5 gives lot 1 a stopper at (3, -2); the other entries stay
			// null.
			if (lot == n % 4)
				sm.stoppers[lot] = Obj("stopper_" + lot, null, x, road - 2).transform;
		}
	}
}
