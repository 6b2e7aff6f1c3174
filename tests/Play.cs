using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes as a player would: commands in, the printed screen out.</summary>
static class Play
{
	public const int MainMenu = 0, LevelSelect = 1, Level01 = 2;
	public static StringWriter Output;

	public static string Open(int sceneIndex)
	{
		Game.Setup();
		Output = new StringWriter();
		Console.SetOut(Output);
		Engine.LoadScene(sceneIndex);
		Engine.Frame(Game.FrameTime);
		return Game.Screen();
	}

	public static string Do(params string[] commands)
	{
		foreach (string command in commands)
			Game.Command(command);
		return Game.Screen();
	}

	public static string Buy(int type, int lot) { return Do("tap btn_places", "tap btn_evkur" + type, "tap pconf_btn_ok", "tap lot_" + lot, "wait 2"); }

	public static int Money() { return GameObject.Find("GameManager").GetComponent<GameManager>().money; }

	/// <summary>Level01 with one shop of the first type on lot 1: won on its second day.</summary>
	public static string WinLevel01()
	{
		Open(Level01);
		Buy(0, 1);
		return Do("tap btn_startDay", "wait 30", "tap btn_startDay", "wait 30");
	}
}
