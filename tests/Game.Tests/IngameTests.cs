/*
 * Drives whole runs through the host's command strings. StartRun stores the tutorial stage in
 * PlayerPrefs and starts on a data folder, a new one unless one is given. It then taps Ready,
 * optionally buys one recommended shop item, taps Start, waits five seconds and returns the
 * MainLoop. Tests then press keys, tap delegates and wait. They check game flags, the result
 * popup, PlayerPrefs and the database read back through Db. A null stage leaves TUTO as it is.
 */
using UnityEngine;
using Xunit;

public class IngameTests
{
	/// <summary>
	/// A folder lets a test edit the database before the run. Item is a recommend-slot index, and a
	/// negative value buys nothing.
	/// </summary>
	static MainLoop StartRun(string tuto, int item = -1, string folder = null)
	{
		folder = folder ?? Play.NewFolder();
		if (tuto != null) PlayerPrefs.SetString("TUTO", tuto);
		Play.Start(folder);
		Host.Do("tap LobbyManager.ReadyDelegate");
		if (item >= 0) Host.Do("tap ShopManager.ClickRecommandSlot " + item);
		Host.Do("tap ShopManager.StartDelegate");
		Host.Do("wait 5");
		return Play.Find<MainLoop>();
	}

	/// <summary>
	/// Where clause for the player's own Score row, keyed by the device identifier, read through
	/// Db.Get.
	/// </summary>
	static string Score { get { return "Score Where Name = '" + SystemInfo.deviceUniqueIdentifier + "'"; } }

	[Fact]
	public void ARunPlaysToTheResultAndBackToTheLobby()
	{
		MainLoop main = StartRun("Spec");
		// Gold before the run, so the gem reward can be checked as a difference afterwards.
		int gold = Db.Get("Point");
		Assert.True(GameManager.IsGameReady);
		Assert.Equal(main.mCharacterSet[0], main.mCharacterControl);
		Host.Do("key Z");
		Host.Do("key Z");
		// With mMaxGem at 40, the finished run is expected to add exactly 40 to the stored Point.
		Play.DB.mMaxGem = 40;
		// Ninety seconds is expected to outlast the run's clock, so the game is over by the next
		// assert.
		Host.Do("wait 90");

		Assert.True(GameManager.IsGameOver);
		Assert.True(Play.DB.mGameScore > 0);
		Assert.Equal(Play.DB.mGameScore.ToString(), main.mResultPop.mTotal.text);
		Assert.Equal(Play.DB.mGameScore, Db.Get("Score", Score));
		Assert.Equal(gold + 40, Db.Get("Point"));
		Assert.Equal(Play.DB.mDestroyFloor, PlayerPrefs.GetInt("MS_MaxFloor"));

		Host.Do("tap ResultPop.goLobby");
		// Leaving from the result loads the Lobby beside the Global scene, and its gold label
		// already shows the reward.
		Assert.Equal(new[] { "Global", "Lobby" }, PlayerLoop.LoadedScenes);
		Assert.Equal((gold + 40).ToString(), GlobalManager.instance.mIndicator.mGoldLabel.text);
	}

	[Fact]
	public void PauseResumesOrLeavesForTheLobby()
	{
		StartRun("Spec");
		Host.Do("tap MainLoop.ViewOption");
		// Opening the options pauses by setting timeScale to 0. Both resume and leaving for the
		// lobby must restore it to 1.
		Assert.Equal(0f, Time.timeScale);
		Host.Do("tap IngameOption.resume");
		Assert.Equal(1f, Time.timeScale);
		Host.Do("tap MainLoop.ViewOption");
		Host.Do("tap IngameOption.lobby");
		Assert.Contains("Lobby", PlayerLoop.LoadedScenes);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AFirstRunTeachesEachStepAndASkippedOneDoesNot()
	{
		MainLoop main = StartRun(null);
		Assert.True(main.mTutoManager.IsTutorialMode);
		Assert.Equal(Localization.instance.Get("Tuto_Attack"), main.mTutorial.mTutoLabel.text);
		Assert.False(main.mTutoPop.mButton_A.activeSelf);
		Host.Do("tap JoyStick.AttackDelegate");
		Assert.Equal(Tutorial.Status.Jump, main.mTutorial.mStatus);
		foreach (string step in new[] { "Jump", "Block" })
		{
			// Keeps attacking, up to 30 taps, until the label shows this step's prompt, then
			// performs the step. The bound stops the test from hanging if the prompt never shows.
			for (int i = 0; i < 30 && main.mTutorial.mTutoLabel.text != Localization.instance.Get("Tuto_" + step); i++) Host.Do("tap JoyStick.AttackDelegate");
			Host.Do("tap JoyStick." + step + "Delegate");
		}
		// Finishing the Block step is stored as the tutorial stage.
		Assert.Equal("Block", PlayerPrefs.GetString("TUTO"));

		main = StartRun("Spec");
		Assert.False(main.mTutoManager.IsTutorialMode);
		Assert.Equal(Tutorial.Status.None, main.mTutorial.mStatus);
		Assert.Equal(string.Empty, main.mTutorial.mTutoLabel.text);
	}

	[Fact]
	public void TheClockEndsTheRunUnlessLastSpurtRevivesItOnce()
	{
		// Item 2 turns LastSpurt on. When the clock first runs out, the flag is expected to clear
		// and the run to go on with more than 40 seconds instead of ending.
		MainLoop main = StartRun("Spec", 2);
		Assert.True(GlobalManager.instance.mShopDB.LastSpurt);
		// Polls second by second, up to 120, until the revive has used LastSpurt.
		for (int i = 0; i < 120 && GlobalManager.instance.mShopDB.LastSpurt; i++) Host.Do("wait 1");
		Assert.False(GlobalManager.instance.mShopDB.LastSpurt);
		Assert.False(GameManager.IsGameOver);
		Assert.True(main.mIngameManager.mTimeZone.GetSecond() > 40);
		Host.Do("wait 120");
		Assert.True(GameManager.IsGameOver);
		Assert.Equal(Play.DB.mGameScore.ToString(), main.mResultPop.mTotal.text);

		// Item 0 gives LifeUp, which does not stop the clock: the run ends with 0 seconds left.
		main = StartRun("Spec", 0);
		Assert.True(GlobalManager.instance.mShopDB.LifeUp);
		Host.Do("wait 120");
		Assert.True(GameManager.IsGameOver);
		Assert.Equal(0, main.mIngameManager.mTimeZone.GetSecond());
	}

	[Fact]
	public void ARunAfterTheTutorialReachesTheBossAndEnds()
	{
		MainLoop main = StartRun("Block", 3);
		// Each turn presses attack twice and up, for up to 30 turns, until a boss building exists.
		for (int i = 0; i < 30 && !main.mBuildingManager.mBuilding.Exists(b => b.mBoss); i++)
		{
			Host.Do("key Z");
			Host.Do("key Z");
			Host.Do("key UpArrow");
		}
		Assert.Contains(main.mBuildingManager.mBuilding, b => b.mBoss && b.mGameObject != null);
		Host.Do("wait 120");
		Assert.True(GameManager.IsGameOver);
		Assert.Equal(Play.DB.mGameScore.ToString(), main.mResultPop.mTotal.text);
	}

	[Fact]
	public void BlockAndSpecialButtonsKeepTheirGauges()
	{
		string folder = Play.NewFolder();
		Play.Start(folder);
		// Edits the card after the folder is built and before the run, which reuses that folder.
		Db.Exec("Update GamerCard Set Lv = 3 Where CardId = 1");
		MainLoop main = StartRun("Spec", -1, folder);
		JoyStick joy = Play.Find<JoyStick>();
		Host.Do("tap JoyStick.SpecDelegate");
		Host.Do("wait 4");
		// A second of charge at the rate the cooltime stat gives (mCooltime * 0.00002 a hundredth).
		float before = main.mSpecialCTSprite.fillAmount;
		Host.Do("wait 1");
		// The bounds are 0.0019 to 0.0021 times mCooltime, 5% either side of the 0.002 a second
		// the stated rate gives. For example, an mCooltime of 100 allows a rise between 0.19 and
		// 0.21.
		Assert.InRange(main.mSpecialCTSprite.fillAmount - before, main.mPlayer.mCooltime * 0.0019f, main.mPlayer.mCooltime * 0.0021f);

		// Sending true holds block and sending false releases it, and mGuard follows the held
		// state.
		joy.gameObject.SendMessage("BlockDelegate", true);
		Assert.True(main.mPlayer.mGuard);
		// Waits in hundredths, up to 3 seconds, while holding block drains the gauge below 0.1.
		for (int i = 0; i < 300 && main.mBlockCTSprite.fillAmount > 0.1f; i++) Host.Do("wait 0.01");
		joy.gameObject.SendMessage("BlockDelegate", false);
		Assert.False(main.mPlayer.mGuard);
	}

	[Fact]
	public void PassingTheLastRivalBelowThePlayerHidesTheRivalGauge()
	{
		string folder = Play.NewFolder();
		Play.Start(folder);
		// Leaves only the player's row, stored at 5, and one rival at 1, so a run scoring above 1
		// passes the last rival left.
		Db.Exec("Delete From Score Where Name <> ?", SystemInfo.deviceUniqueIdentifier);
		Db.Exec("Update Score Set Score = ?", Crypt.Encrypt(5));
		Db.Exec("INSERT INTO Score (Name, Score, Pic) VALUES (?,?,?)", "Rival", Crypt.Encrypt(1), "Pic001");

		MainLoop main = null;
		// Captures what the game prints during the run, so an exception logged while the gauge
		// updates fails the test.
		string log = Play.Log(() =>
		{
			main = StartRun("Spec", -1, folder);
			Assert.True(main.mIngameManager.mFriendGage.gameObject.activeSelf);
			// Attacks, up to 20 times, until the run's score passes the rival's 1.
			for (int i = 0; i < 20 && Play.DB.mGameScore <= 1; i++) Host.Do("key Z");
			Host.Do("wait 2");
		});
		Assert.True(Play.DB.mGameScore > 1);
		Assert.DoesNotContain("Exception", log);
		Assert.False(main.mIngameManager.mFriendGage.gameObject.activeSelf);
	}
}
