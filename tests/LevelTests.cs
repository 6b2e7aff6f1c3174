/*
 * Drives Level01 through the Play helper, which opens a scene, feeds tap and wait commands and
 * returns the printed screen. The tests then check that text, the scene objects and GameManager
 * money against sums worked out by hand. Each test starts from Play.Open, so shops, days and the
 * Output log begin anew. Most tests first buy a shop with Play.Buy and then run whole days by
 * waiting. Money sums build on a 9000 start, as the shop tests show, less the shop's cost plus its
 * fee times the paying customers.
 */
using System.Linq;
using System.Reflection;
using ProgressBar;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class LevelTests
{
	[Fact]
	public void ADayBringsCustomersWhoPayOncePerShopAndEndsWhenTheLastIsGone()
	{
		Play.Open(Play.Level01);
		// Shop type 0 costs 1000 and serves four customers at 40 each, so this purchase leaves
		// 8000.
		Play.Buy(0, 2);
		Assert.DoesNotContain("btn_startDay", Play.Do("tap btn_startDay", "wait 2.5"));
		// After 2.5 seconds the day has put four customers under the customers object.
		Assert.Equal(4, GameObject.Find("customers").transform.childCount);
		Assert.Contains("bina_info 4 / 4", Play.Do("wait 8"));
		Assert.Equal(10, GameObject.Find("customers").transform.childCount);
		string screen = Play.Do("wait 15");
		// Lot 2 has no stopper: the fifth customer finds the shop full and walks on.
		Assert.Equal(8000 + 4 * 40, Play.Money());
		Assert.Contains("txt_day 2 / 3", screen);
		Assert.Contains("btn_startDay", screen);
	}

	[Fact]
	public void ACustomerWithLessThanTheFeePaysAllThatIsLeft()
	{
		Play.Open(Play.Level01);
		Play.Buy(3, 3);
		Play.Do("tap btn_startDay", "wait 30");
		// 5750 is the 9000 start less the 3500 cost of type 3, plus five payments of 50.
		Assert.Equal(9000 - 3500 + 5 * 50, Play.Money());
	}

	[Fact]
	public void ACustomerWaitsAtTheStopperWhileTheShopIsFullAndComesBack()
	{
		Play.Open(Play.Level01);
		Play.Buy(0, 1);
		Play.Do("tap btn_startDay");
		bool waited = false;
		for (int second = 0; second < 30; second++)
		{
			Play.Do("wait 1");
			Transform customers = GameObject.Find("customers").transform;
			// Sampling once a second, this records whether any customer stood within 0.2 of the
			// stopper point (3, -2).
			waited |= Enumerable.Range(0, customers.childCount).Any(i => Vector2.Distance(customers.GetChild(i).position, new Vector3(3, -2, 0)) < 0.2f);
		}
		Assert.True(waited);
		// Unlike lot 2, all five customers pay here, so 8000 + 200 = 8200.
		Assert.Equal(8000 + 5 * 40, Play.Money());
	}

	[Fact]
	public void ReachingTheGoalWinsTheLevelAndStopsTime()
	{
		string screen = Play.WinLevel01();
		// The 320 earned across two days passes the 300 goal, so the level ends on day 2 of 3.
		Assert.Contains("txtheader_complete Level complete\nplend_txt_cdays 2 / 3 days\nplend_txt_mearned 320 $\nplend_txt_lgoal 300 $", screen);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("ad: interstitial shown", Play.Output.ToString());
		Assert.StartsWith("scene: Level02", Play.Do("tap plend_btn_next"));
	}

	[Fact]
	public void WinningSavesTheHighestLevelReached()
	{
		// Winning level 1 raises a stored 0 so that level_002 appears, but a stored 2 is kept, so
		// level_003 still shows after the same win.
		PlayerPrefs.SetInt("blmnrd_37", 0);
		Play.WinLevel01();
		string screen = Play.Do("tap plend_btn_menu", "tap btn_play");
		Assert.Contains("level_002", screen);
		Assert.DoesNotContain("level_003", screen);
		PlayerPrefs.SetInt("blmnrd_37", 2);
		Play.WinLevel01();
		Assert.Contains("level_003", Play.Do("tap plend_btn_menu", "tap btn_play"));
	}

	[Fact]
	public void TheLastDayShortOfTheGoalLosesAndInterstitialsFollowTheDays()
	{
		Play.Open(Play.Level01);
		Play.Do("tap btn_startDay", "wait 25");
		Assert.Contains("ad: interstitial loaded", Play.Output.ToString());
		// After day 1 the interstitial is only loaded; it is shown after day 2.
		Assert.DoesNotContain("ad: interstitial shown", Play.Output.ToString());
		Play.Do("tap btn_startDay", "wait 25");
		Assert.Contains("ad: interstitial shown", Play.Output.ToString());
		string screen = Play.Do("tap btn_startDay", "wait 25");
		Assert.Contains("txtheader_fail Level failed", screen);
		Assert.DoesNotContain("txtheader_complete", screen);
		Assert.Contains("plend_txt_mearned 0 $", screen);
		// Splitting on the phrase gives one more piece than it occurs, so 2 means it was shown
		// once and not again when the level failed.
		Assert.Equal(2, Play.Output.ToString().Split("ad: interstitial shown").Length);
		Assert.Contains("txt_day 1 / 3", Play.Do("tap plend_btn_restart"));
	}

	[Fact]
	public void PauseStopsTimeAndItsSwitchesAndDialogsWork()
	{
		PlayerPrefs.SetInt("MusicEnabled", 0);
		// With music off, the opening screen lacks the trailing music line that appears once music
		// is switched on.
		Assert.False(Play.Open(Play.Level01).EndsWith("music"));
		string screen = Play.Do("tap btn_pause");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("btn_musicOn", screen);
		Assert.Contains("ad: banner shown", Play.Output.ToString());
		screen = Play.Do("tap btn_musicOn");
		Assert.Equal(1, PlayerPrefs.GetInt("MusicEnabled"));
		Assert.EndsWith("btn_musicOff Music off\npause_btn_resume Resume\npause_btn_exit Exit\npause_btn_restart Restart\nmusic", screen);
		screen = Play.Do("tap pause_btn_exit");
		Assert.Contains("pexit_btn_yes", screen);
		Assert.DoesNotContain("pause_btn_resume", screen);
		Assert.Contains("pause_btn_resume", Play.Do("tap pexit_btn_no"));
		Assert.Contains("prestart_btn_yes", Play.Do("tap pause_btn_restart"));
		screen = Play.Do("tap prestart_btn_no", "tap pause_btn_resume");
		Assert.DoesNotContain("pause_btn_resume", screen);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("ad: banner hidden", Play.Output.ToString());
		Assert.StartsWith("scene: MainMenu", Play.Do("tap btn_pause", "tap pause_btn_exit", "tap pexit_btn_yes"));
	}

	[Fact]
	public void SpeedButtonsMarkAndSetTheSpeedAndTheFastOnesStayLocked()
	{
		string screen = Play.Open(Play.Level01);
		Assert.DoesNotContain("btn_speed_002", screen);
		Assert.DoesNotContain("btn_speed_003", screen);
		screen = Play.Do("tap btn_speed_000");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("btn_speed_000 0x colour (1, 0.65, 0.65, 1)\nbtn_speed_001 1x\n", screen);
		screen = Play.Do("tap btn_speed_001");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("btn_speed_000 0x\nbtn_speed_001 1x colour", screen);
	}

	[Fact]
	public void TheGoalBarMovesTowardItsValueWithinItsBoundsAndCompletesOnce()
	{
		Play.Open(Play.Level01);
		// Disabling GameManager leaves the test as the only writer of the bar's value.
		GameObject.Find("GameManager").GetComponent<GameManager>().enabled = false;
		ProgressRadialBehaviour bar = GameObject.Find("GoalBarObject").GetComponent<ProgressRadialBehaviour>();
		int completed = 0;
		((UnityEvent)typeof(ProgressRadialBehaviour).GetField("OnCompleteMethods", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar)).AddListener(() => completed++);
		bar.Value = 40;
		// The display eases toward the value: 25 % after half a second and 40 % a second later.
		Assert.Contains("GoalBarObject 25 %", Play.Do("wait 0.5"));
		Assert.Contains("GoalBarObject 40 %", Play.Do("wait 1"));
		bar.Value = 150;
		// Values are clamped to 0..100 when set, as 150 here and -10 later show.
		Assert.Equal(100, bar.Value);
		Assert.Contains("GoalBarObject 100 %", Play.Do("wait 2"));
		Play.Do("wait 1");
		Assert.Equal(1, completed);
		bar.Value = -10;
		Assert.Equal(0, bar.Value);
		Assert.Contains("GoalBarObject 0 %", Play.Do("wait 3"));
	}
}
