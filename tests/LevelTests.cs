/*
 * Exercises the level manager in scene 3 through script calls: level start and its instructions,
 * the timer, win and loss checks with their delays, bonus payouts, revives by potion or rewarded
 * video, giving up, pause, scene changes and the back key. Timed checks bracket a window, with a
 * panel absent before a delay and shown after it. Ad requests and menu loads are read from the
 * captured console text.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play {
	[Fact]
	public void LevelSevenStartsOnTheCarThenPauses () {
		Level (7);
		Run ("wait 0.1");
		Assert.True (Shown ("LoadingScreen") && Shown ("Level7") && Shown ("Instruction_Panel") && Shown ("WholeInstruction7"));
		Assert.Equal (2, Get ("GameManager.Objectives"));
		Assert.Equal ("Level 7: clear the area", Get ("Instruction_txt.text"));
		Assert.Equal ("$ 0", Get ("TotalBucks.text"));
		Assert.Contains ("banner hidden", output.ToString ());
		// By 0.7 s the player rides level7Car at (60, 0, 0) with all rigidbody motion frozen and
		// IK off. Time stays at 0 until HideInstruction sets it back to 1.
		Run ("wait 0.6");
		Assert.Equal ("(60.00, 0.00, 0.00)", Get ("Player.position").ToString ());
		Assert.Equal ("level7Car", Get ("Player.parent").ToString ());
		Assert.Equal ("level7Car", Get ("Main Camera.parent").ToString ());
		Assert.Equal (RigidbodyConstraints.FreezeAll, Get ("Player.constraints"));
		Assert.False (GameObject.Find ("Player").GetComponent<Opsive.ThirdPersonController.CharacterIK> ().enabled);
		Assert.False (Shown ("LoadingScreen"));
		Assert.Equal (0, Time.timeScale);
		Run ("call LevelManager.HideInstruction");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("WholeInstruction7"));
	}

	[Fact]
	public void TimerRunsOnlyWhileTheGameRuns () {
		Level (1);
		// The three preference counts feed the headshot, auto-aim and reload labels, so 1, 2 and 3
		// come out in that order.
		Preferences.Instance.AutoHeadShoot = 1;
		Preferences.Instance.AutoAim = 2;
		Preferences.Instance.AutoReload = 3;
		// While the instruction panel is up the timer holds at 00:00, even after three seconds;
		// two seconds after the panel is hidden it reads 00:02.
		Run ("wait 3");
		Assert.Equal ("00:00", Get ("Timer.text"));
		Run ("call LevelManager.HideInstruction", "wait 2");
		Assert.Equal ("00:02", Get ("Timer.text"));
		Assert.Equal ("1 2 3", Get ("Headshhot.text") + " " + Get ("AutoAim.text") + " " + Get ("Reload.text"));
	}

	[Fact]
	public void WonLevelUnlocksTheNextAndPaysItsBonuses () {
		Playing (1);
		// Zero objectives make LevelCheck declare a win at once, but the complete panel only
		// appears between 1.9 and 2.1 s.
		Run ("set GameManager.Objectives 0", "call LevelManager.LevelCheck");
		Assert.Equal ("Win", GameManager.Instance.GameStatus);
		Run ("wait 1.9");
		Assert.False (Shown ("LevelComplete"));
		Run ("wait 0.2");
		Assert.True (Shown ("LevelComplete"));
		Assert.Equal (2, Preferences.Instance.LevelUnlock);
		Assert.Contains ("ad for scene index 3", output.ToString ());
		// Two seconds later both bonuses read 5000 and the headshot label has no digits. Their sum
		// of 10000 has become the currency, and time is paused.
		Run ("wait 2");
		Assert.Equal ("5000 5000   ", Get ("TimeBonus.text") + " " + Get ("HealthBonus.text") + " " + Get ("HeadShootBonus.text"));
		Assert.Equal (10000, GameCurrency.Instance.Currency);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void LevelTenShowsTheFinalDialogAndOnlyTheNewestLevelUnlocks () {
		// Finishing level 6 with 6 already unlocked keeps the unlock at 6. Finishing level 10
		// shows FinalComplete instead of LevelComplete.
		Preferences.Instance.LevelUnlock = 6;
		Playing (6);
		Run ("set GameManager.Objectives 0", "call LevelManager.LevelCheck", "wait 2.1");
		Assert.True (Shown ("LevelComplete") && !Shown ("FinalComplete"));
		Assert.Equal (6, Preferences.Instance.LevelUnlock);
		Preferences.Instance.Level = Preferences.Instance.LevelUnlock = 10;
		Playing (10);
		Run ("set GameManager.Objectives 0", "call LevelManager.LevelCheck", "wait 2.1");
		Assert.True (Shown ("FinalComplete") && !Shown ("LevelComplete"));
		Assert.Equal (10, Preferences.Instance.LevelUnlock);
	}

	[Fact]
	public void BonusesFollowTimeAndHealthBands () {
		Playing (1);
		// Each row holds LevelTime, health, expected time bonus and expected health bonus. The
		// values sit on band edges: 60, 180 and 300 still earn their band, while 301 drops to the
		// last. Currency sums all eight payouts: 10000 + 6000 + 4000 + 2000 = 22000.
		int[,] bands = { { 60, 100, 5000, 5000 }, { 180, 75, 3000, 3000 }, { 300, 50, 2000, 2000 }, { 301, 25, 1000, 1000 } };
		for (int i = 0; i < 4; i++) {
			Run ("set LevelManager.LevelTime " + bands [i, 0], "set helth.value " + bands [i, 1], "call LevelManager.BucksCheck");
			Assert.Equal ((float)bands [i, 2], Get ("LevelManager.TimeBucks"));
			Assert.Equal ((float)bands [i, 3], Get ("LevelManager.HealthBucks"));
		}
		Assert.Equal (22000, GameCurrency.Instance.Currency);
	}

	[Fact]
	public void LossWinsOverFinishedObjectivesAndOffersARevive () {
		Playing (1);
		// A Loose status wins over zero objectives: the revive panel appears between 0.4 and 0.6
		// s, no win sound is shown and time stops.
		Run ("set GameManager.GameStatus Loose", "set GameManager.Objectives 0", "call LevelManager.LevelCheck", "wait 0.4");
		Assert.False (Shown ("retrive"));
		Run ("wait 0.2");
		Assert.True (Shown ("retrive"));
		Assert.False (Shown ("LevelCompleteSFX"));
		Assert.Equal (0, Time.timeScale);
	}

	/// <summary>
	/// Brings level 1 to the loss screen with the revive panel up and the player at zero health,
	/// the starting state for both revive tests.
	/// </summary>
	void Lose () {
		Playing (1);
		Run ("set GameManager.GameStatus Loose", "call LevelManager.LevelCheck", "wait 0.6", "set Player.CurrentHealth 0");
	}

	[Fact]
	public void PotionRevivesOnlyWhenThereIsOne () {
		Lose ();
		// Without a potion retriveup changes nothing. With one, it spends the potion, hides the
		// panel, restores health to 100, sets the status to asc and resumes time.
		Run ("call LevelManager.retriveup");
		Assert.True (Shown ("retrive"));
		Preferences.Instance.RevivePotion = 1;
		Run ("call LevelManager.retriveup");
		Assert.Equal (0, Preferences.Instance.RevivePotion);
		Assert.False (Shown ("retrive"));
		Assert.Equal (100f, Get ("Player.CurrentHealth"));
		Assert.Equal ("asc", GameManager.Instance.GameStatus);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void WatchedVideoRevivesAndRemoveAdsShowsNone () {
		Lose ();
		// Requesting the video only logs an ad; the revive waits for RewardedVideoCompleted.
		Run ("call LevelManager.Rewardedvideo");
		Assert.Contains ("ad for scene index 5", output.ToString ());
		Assert.True (Shown ("retrive"));
		Run ("call ConsoliAds.RewardedVideoCompleted");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("retrive"));
		Assert.Equal (100f, Get ("Player.CurrentHealth"));
		Assert.Equal ("asc", GameManager.Instance.GameStatus);
		// With the remove-ads flag set, neither the video nor the pause logs another ad, so the
		// log holds just one.
		PlayerPrefsX.SetBool ("jetfighter_remove_ads", true);
		Run ("call LevelManager.Rewardedvideo", "call LevelManager.PauseGame");
		Assert.Equal (1, Count ("ad for"));
	}

	[Fact]
	public void GivingUpShowsTheLevelsFailedInformation () {
		Playing (5);
		// Giving up shows only the current level's failure info and requests an ad for scene index
		// 3.
		Run ("call LevelManager.LevelFailedMethod");
		Assert.True (Shown ("LevelFailed") && Shown ("Level5FailedInfo") && !Shown ("Level3FailedInfo"));
		Assert.Contains ("ad for scene index 3", output.ToString ());
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void PauseFreezesGameAndSound () {
		Playing (1);
		Run ("call LevelManager.PauseGame");
		Assert.Contains ("ad for scene index 2", output.ToString ());
		Assert.True (Time.timeScale == 0 && AudioListener.pause);
		Run ("call LevelManager.ResumeGame");
		Assert.True (Time.timeScale == 1 && !AudioListener.pause);
	}

	[Fact]
	public void LeavingLoadsTheNextSceneWithTheBar () {
		Playing (1);
		// NextLevel fills the loading bar at once and shows level 2 within about 0.7 s, saving
		// Level as 2.
		Run ("call LevelManager.NextLevel", "wait 0.02");
		Assert.Equal (1f, Get ("FillBar.fillAmount"));
		Run ("wait 0.02", "wait 0.7");
		Assert.True (Shown ("Level2"));
		Assert.Equal (2, Preferences.Instance.Level);
		Run ("call LevelManager.RetryLevel", "wait 0.04", "wait 0.02");
		Assert.True (Shown ("LoadingScreen") && Shown ("Level2"));
		// At CurrentLevel 10, neither retry nor next moves the level past 10.
		GameManager.Instance.CurrentLevel = 10;
		Run ("call LevelManager.RetryLevel", "wait 0.1", "call LevelManager.NextLevel", "wait 0.1");
		Assert.Equal (10, GameManager.Instance.CurrentLevel);
		Run ("call LevelManager.Store", "wait 0.04");
		Assert.NotNull (GameObject.Find ("StoreManager"));
		// MainMenu and ExitGame each log the main menu once, which makes two in total.
		Load (3);
		Run ("wait 1", "call LevelManager.MainMenu", "wait 0.04");
		Load (3);
		Run ("wait 1", "call LevelManager.ExitGame", "wait 0.04");
		Assert.Equal (2, Count ("Main menu"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void BackKeyShowsTheExitDialog () {
		Playing (1);
		// The Escape key opens GameExit within one step.
		Run ("key Escape", "wait 0.02");
		Assert.True (Shown ("GameExit"));
	}
}
