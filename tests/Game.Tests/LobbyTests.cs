/*
 * Exercises the lobby on a freshly started game. It covers the can wallet and its countdown,
 * crystal and gold purchases, the ready shop and booster, starting a run, ranking, the daily card,
 * options, mailbox and the refusal paths. Each test taps handlers through Host.Do. It compares
 * in-memory GameDB values, label texts and the shared normal popup with the database read through
 * Db. Popup and Loc read the popup title and localized strings, so expected texts follow the
 * current language.
 */
using System;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	static string Popup { get { return GlobalManager.instance.mNormalPop.mTitle.text; } }
	static string Loc(string key) { return Localization.instance.Get(key); }

	[Fact]
	public void WalletShowsCansAndCountsDownToTheNextOne()
	{
		GlobalManager gm = Play.Start();
		// A new player's can label shows +0 and every can icon is lit.
		Assert.Equal("+0", gm.mIndicator.mCanLabel.text);
		Assert.All(gm.mIndicator.mCans, c => Assert.True(c.activeSelf));

		// With 3 cans and the next due in 3 minutes, icons up to index 2 show. The label counts
		// down as minutes:seconds, 2:58 or 2:59 right after setting it.
		Play.DB.mUserCan = 3;
		Play.DB.mNextCan = DateTime.Now.AddMinutes(3);
		gm.mIndicator.UpdateInfo();
		Assert.True(gm.mIndicator.mCans[2].activeSelf);
		Assert.False(gm.mIndicator.mCans[3].activeSelf);
		Assert.Matches(@"^2:5\d$", gm.mIndicator.mCanLabel.text);

		// A due time already past grants one can on UpdateInfo, taking 3 to 4, and the label then
		// shows 4:5x.
		Play.DB.mNextCan = DateTime.Now.AddSeconds(-1);
		gm.mIndicator.UpdateInfo();
		Assert.Equal(4, Play.DB.mUserCan);
		Assert.Matches(@"^4:5\d$", gm.mIndicator.mCanLabel.text);
	}

	[Fact]
	public void CrystalsBuyGoldAndTheWalletShowsWhatIsLeft()
	{
		Play.Start();
		// Stored Cash and in-memory crystals are both set to 100, so the purchase is checked in
		// both copies.
		Db.Set("Cash", 100);
		Play.DB.mUserCrystal = 100;
		int gold = Play.DB.mUserGold;

		Host.Do("tap Indicator.buyGold");
		// Slot 0 is expected to cost 10 crystals for 5000 gold: 100 becomes 90 in memory, in the
		// database and on the label.
		Host.Do("tap BuyPop.ClickSlot 0");
		Host.Do("tap NormalPop.ButtonB");
		Assert.Equal(Loc("BuySuccess"), Popup);
		Assert.Equal(90, Play.DB.mUserCrystal);
		Assert.Equal(gold + 5000, Play.DB.mUserGold);
		Assert.Equal(90, Db.Get("Cash"));
		Assert.Equal("90", GlobalManager.instance.mIndicator.mCrystalLabel.text);
	}

	[Fact]
	public void AnInAppPurchaseIsAnsweredUnpaidAndAddsNoCrystals()
	{
		Play.Start();
		// Crystal slot 0 takes the in-app path, which the test expects to be answered unpaid.
		// BuyFail shows and neither crystals nor Cash change.
		Host.Do("tap Indicator.buyCrystal");
		Host.Do("tap BuyPop.ClickSlot 0");
		Host.Do("tap NormalPop.ButtonB");
		Assert.Equal(Loc("BuyFail"), GlobalManager.instance.mNormalPop.mDisc.text);
		Assert.Equal(0, Play.DB.mUserCrystal);
		Assert.Equal(0, Db.Get("Cash"));

		// Escape in the lobby is expected to request quit.
		Host.Do("key Escape");
		Assert.True(PlayerLoop.QuitRequested);
	}

	[Fact]
	public void ReadyShopPicksItemsAndSpinsTheBooster()
	{
		Play.Start();
		int gold = Play.DB.mUserGold;
		Host.Do("tap LobbyManager.ReadyDelegate");
		// Slot 0 costs 1000 gold, and tapping it again deselects it and gives the gold back.
		Host.Do("tap ShopManager.ClickRecommandSlot 0");
		Assert.Equal(gold - 1000, Play.DB.mUserGold);
		Host.Do("tap ShopManager.ClickRecommandSlot 0");
		Assert.Equal(gold, Play.DB.mUserGold);

		// Retry spins the booster for 500 gold, stored at once. The result is a booster number
		// from 1 to 5, and the next retry is priced 300.
		Host.Do("tap ShopManager.retry");
		Host.Do("wait 5");
		Assert.Equal(gold - 500, Db.Get("Point"));
		Assert.InRange(Db.Get("Booster"), 1, 5);
		Assert.Equal(gold - 500, Play.DB.mUserGold);
		Assert.Equal("300", Play.Find<ShopManager>().mRetryPriceLabel.text);
	}

	[Fact]
	public void StartTakesACanAndLoadsIngame()
	{
		Play.Start();
		Host.Do("tap LobbyManager.ReadyDelegate");
		// Start spends one can, 5 to 4, in memory and in stored Energy, and loads Ingame.
		Host.Do("tap ShopManager.StartDelegate");
		Assert.Contains("Ingame", PlayerLoop.LoadedScenes);
		Assert.Equal(4, Play.DB.mUserCan);
		Assert.Equal(4, Db.Get("Energy"));
	}

	[Fact]
	public void RankingListsEveryScoreWithThePlayersOwnRow()
	{
		Play.Start();
		// The ranking holds 31 entries, the first scoring 9000. The player's own row carries the
		// device identifier.
		Assert.Equal(31, Play.DB.mFriends.Count);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Play.DB.mMyInfo.KakaoId);
		Assert.Equal(9000, Play.DB.mFriends[0].Score);
	}

	[Fact]
	public void DailyCardSpinsShowsTheBonusAndCloses()
	{
		Play.Start();
		DailyCard card = Play.Find<LobbyManager>().mDailyCard;
		// The first tap shows the card after a second, and a second tap closes the whole daily
		// card.
		Host.Do("tap DailyCard.OpenCard");
		Host.Do("wait 1");
		Assert.True(card.mCard.gameObject.activeSelf);
		Host.Do("tap DailyCard.OpenCard");
		Assert.False(card.gameObject.activeSelf);
	}

	[Fact]
	public void OptionsStoreTheSoundFlagsForTheNextStart()
	{
		string folder = Play.NewFolder();
		Play.Start(folder);
		Host.Do("tap LobbyManager.ViewOption");
		// Turning BGM off writes Off to its PlayerPrefs key. A restart on the same folder reads it
		// back, while FX stays on.
		Host.Do("tap Option.bgm");
		Assert.False(GameManager.IsBGM);
		Assert.Equal("Off", PlayerPrefs.GetString("Slash/Test/BGM"));
		Host.Do("tap Option.close");

		Play.Start(folder);
		Assert.False(GameManager.IsBGM);
		Assert.True(GameManager.IsFX);
	}

	[Fact]
	public void MailboxOpensItsTabsAndCloses()
	{
		Play.Start();
		Host.Do("tap RankManager.ViewMailBox");
		MailBox box = Play.Find<MailBox>();
		Assert.NotNull(box);
		Host.Do("tap MailBox.Gift");
		Assert.True(box.mTopGiftSp.gameObject.activeSelf);
		Host.Do("tap MailBox.close");
		Assert.False(box.gameObject.activeSelf);
	}

	[Fact]
	public void KakaoIsNotReadyAndQueuesMissionAOnce()
	{
		Play.Start();
		// A Main component is made for these taps and destroyed at the end.
		Main main = new GameObject("Main").AddComponent<Main>();
		// The first tap only shows the expected title. After the second, mMissionCompleting holds
		// a single a, not one per tap.
		Host.Do("tap Main.KaKao");
		Assert.Equal("카카오 준비 중", GlobalManager.instance.mNormalPop.mTitle.text);
		Host.Do("tap Main.KaKao");
		Assert.Equal(new[] { "a" }, Play.DB.mMissionCompleting);
		UnityEngine.Object.Destroy(main.gameObject);
	}

	[Fact]
	public void ShortWalletsAreRefusedByTheClientAndTheServer()
	{
		GlobalManager gm = Play.Start();
		// Each Check method returns true when the wallet is short and shows the matching message.
		// CheckCan(0) with no cans returns false.
		Assert.True(gm.CheckGold(Play.DB.mUserGold + 1));
		Assert.Equal(Loc("NotEnoughGold"), gm.mNormalPop.mDisc.text);
		Assert.True(gm.CheckCrystal(1));
		Assert.Equal(Loc("NotEnoughCrystal"), gm.mNormalPop.mDisc.text);
		Play.DB.mUserCan = 0;
		Assert.True(gm.CheckCan(1));
		Assert.Equal(Loc("NotEnoughCan"), gm.mNormalPop.mDisc.text);
		Assert.False(gm.CheckCan(0));
		Play.DB.mUserCan = 5;

		BuyPop pop = gm.mBuyPop;
		// Item 7 is asked of the server directly. After a second, its refusal reaches BuyPop's
		// OnBuyComplete and shows the server's crystal message.
		gm.mServer.BuyItem(pop.gameObject, "OnBuyComplete", 7);
		Host.Do("wait 1");
		Assert.Equal(Loc("Server_NotEnoughCrystal"), gm.mNormalPop.mDisc.text);

		Host.Do("tap LobbyManager.ReadyDelegate");
		Host.Do("tap ShopManager.ClickRecommandSlot 0");
		// Emptying stored Point after picking a 1000-gold item makes the server refuse the start.
		// Ingame is not loaded and Energy stays at 5, so no can is taken.
		Db.Set("Point", 0);
		Host.Do("tap ShopManager.StartDelegate");
		Assert.DoesNotContain("Ingame", PlayerLoop.LoadedScenes);
		Assert.Equal(Loc("Server_NotEnoughGold"), gm.mNormalPop.mDisc.text);
		Assert.Equal(5, Db.Get("Energy"));
	}

	[Fact]
	public void AReceiptThatFailsVerificationIsNeverPaid()
	{
		GlobalManager gm = Play.Start();
		// Both receipts fail verification, one with a signature and one with an empty one. A
		// completion message carrying a failing receipt shows BuyFail and pays no crystals.
		Assert.False(gm.mServer.CheckPurchase("{\"packageName\":\"com.example.slash\",\"productId\":\"com.example.slash.crystal01\"}", "c2lnbg=="));
		Assert.False(gm.mServer.CheckPurchase("{\"packageName\":\"other\"}", string.Empty));
		GameObject.Find("SystemManager").SendMessage("OnInAppBuyComplate", "{\"result\":true}|{\"packageName\":\"com.example.slash\"}|sign");
		Assert.Equal(Loc("BuyFail"), gm.mNormalPop.mDisc.text);
		Assert.Equal(0, Play.DB.mUserCrystal);
	}
}
