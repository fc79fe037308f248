/*
 * Checks start-up from launch to the lobby on new and reused data folders, and the error popups
 * that a null login or level answer raises.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartRunsFromLaunchToTheLobby()
	{
		GlobalManager gm = Play.Start();

		Assert.Contains("Lobby", PlayerLoop.LoadedScenes);
		// A first start leaves UserLogin at old and builds the starting wallet of 5 cans, no
		// crystals, and 3000 gold plus a bonus from 100 to 999. For example, a bonus of 250 gives
		// 3250.
		Assert.Equal("old", PlayerPrefs.GetString("Slash/Test/UserLogin"));
		Assert.Equal(5, Play.DB.mUserCan);
		Assert.Equal(0, Play.DB.mUserCrystal);
		Assert.InRange(Play.DB.mDailyBonusCash, 100, 999);
		Assert.Equal(3000 + Play.DB.mDailyBonusCash, Play.DB.mUserGold);
		// Grades 1 to 3 hold 5, 10 and 20 entries in mGradeDict.
		Assert.Equal(new[] { 5, 10, 20 }, Enumerable.Range(1, 3).Select(g => Play.DB.mGradeDict[g].Count));
		for (int ch = 1; ch <= 3; ch++)
			for (int grade = 1; grade <= 3; grade++)
				Assert.NotNull(gm.mCharacterStatDB.GetCharacterStatDetail(ch, grade, 1));
		Assert.Equal(2, Play.DB.mAvatars.Count);
		Assert.Equal(Play.DB.mDailyBonusCash.ToString(), Play.Find<LobbyManager>().mDailyCard.mGoldLabel.text);
		Assert.Equal(Play.DB.mUserGold.ToString(), gm.mIndicator.mGoldLabel.text);
	}

	[Fact]
	public void SecondStartIsAReturningPlayerWithNoBonus()
	{
		string folder = Play.NewFolder();
		Play.Start(folder);
		int gold = Play.DB.mUserGold;

		// Reusing the folder pays no bonus again: the card label is empty and gold is unchanged.
		Play.Start(folder);
		Assert.Contains("Lobby", PlayerLoop.LoadedScenes);
		Assert.Equal(string.Empty, Play.Find<LobbyManager>().mDailyCard.mGoldLabel.text);
		Assert.Equal(gold, Play.DB.mUserGold);
		Assert.Equal(2, Play.DB.mAvatars.Count);
	}

	[Fact]
	public void ANullLoginOrLevelAnswerShowsAnErrorWithRetryAndQuit()
	{
		GlobalManager gm = Play.Start();
		gm.gameObject.SendMessage("OnLogin", null);
		Assert.Equal(Localization.instance.Get("LoginError"), gm.mNormalPop.mTitle.text);

		// ButtonA closes the error popup and leaves the lobby loaded, while ButtonB requests quit.
		Host.Do("tap NormalPop.ButtonA");
		Assert.False(gm.mNormalPop.gameObject.activeSelf);
		Assert.Contains("Lobby", PlayerLoop.LoadedScenes);

		gm.gameObject.SendMessage("LoadLevelData", null);
		Assert.Equal(Localization.instance.Get("ConnectionError"), gm.mNormalPop.mTitle.text);
		Host.Do("tap NormalPop.ButtonA");
		Assert.False(gm.mNormalPop.gameObject.activeSelf);

		gm.gameObject.SendMessage("OnLogin", null);
		Host.Do("tap NormalPop.ButtonB");
		Assert.True(PlayerLoop.QuitRequested);
	}
}
