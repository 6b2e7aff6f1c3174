/*
 * Opens the main menu and the level select through Play, taps buttons and checks both the printed
 * screen and the PlayerPrefs values the switches write.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuSwitchesSaveTheirSettingAndPlayOpensTheLevelSelect()
	{
		// Both settings start off, so the On buttons are the ones that appear.
		PlayerPrefs.SetInt("SoundEnabled", 0);
		PlayerPrefs.SetInt("MusicEnabled", 0);
		Play.Open(Play.MainMenu);
		string screen = Play.Do("tap btn_soundOn", "tap btn_musicOn");
		Assert.Equal(1, PlayerPrefs.GetInt("SoundEnabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("MusicEnabled"));
		Assert.Contains("btn_soundOff", screen);
		Assert.DoesNotContain("btn_soundOn", screen);
		Assert.DoesNotContain("btn_musicOn", screen);
		screen = Play.Do("tap btn_soundOff");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundEnabled"));
		Assert.Contains("btn_soundOn", screen);
		Assert.StartsWith("scene: LevelSelect", Play.Do("tap btn_play"));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(3, 4)]
	[InlineData(7, 8)]
	public void LevelSelectShowsTheLevelsReachedAndOpensThem(int progress, int highestShown)
	{
		// The stored progress plus one is the highest level listed and opened: 0 gives level_001
		// and 7 gives level_008.
		PlayerPrefs.SetInt("blmnrd_37", progress);
		string screen = Play.Open(Play.LevelSelect);
		for (int n = 1; n <= 8; n++)
			Assert.Equal(n <= highestShown, screen.Contains("level_00" + n));
		Assert.StartsWith("scene: Level0" + highestShown, Play.Do("tap level_00" + highestShown));
	}
}
