/*
 * Drives the card screens end to end. Each test starts a player, sometimes over a new save folder
 * seeded with extra card rows, and presses the UI through Host.Do taps and waits. It then checks
 * the shown labels and lists, the stored rows through Db, and the in-memory Play.DB, which must
 * agree. Some cases call GlobalManager.instance.mServer directly and read the reply that an Answer
 * object keeps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CardTests
{
	static string Loc(string key) { return Localization.instance.Get(key); }
	static NormalPop Popup { get { return GlobalManager.instance.mNormalPop; } }

	/// <summary>
	/// Seeds the folder only after Play.Start has created it, and opens the card manager from the
	/// lobby only after that, so the manager opens with the seeded cards already stored. The folder
	/// is returned for callers that need it.
	/// </summary>
	static string StartWithCards(params int[][] cards)
	{
		string folder = Play.NewFolder();
		Play.Start(folder);
		Cards.Add(folder, cards);
		Host.Do("tap LobbyManager.CardManagerDelegate");
		return folder;
	}

	[Fact]
	public void CardManagerShowsEveryOwnedCardAndGoesHome()
	{
		Play.Start();
		Host.Do("tap LobbyManager.CardManagerDelegate");
		CardManager manager = GlobalManager.instance.mCardManager;
		// A default start owns two cards: the list and the Have:2/200 label both show it. Card 1
		// is the one the lobby shows after going home.
		Assert.Equal(2, manager.mMiniCardList.Count);
		Assert.Equal("Have:2/200", manager.mHascardLabel.text);
		Assert.NotNull(Cards.Mini(1));

		Host.Do("tap CardManager.homeDelegate");
		Assert.Equal(1, Play.Find<LobbyManager>().mCard.mAvatarInfo.Aid);
	}

	[Fact]
	public void ComparingAndEquippingMovesTheDefaultCard()
	{
		Play.Start();
		Host.Do("tap LobbyManager.CardManagerDelegate");
		// A mini card is addressed by the object name Cards.Mini gives, placed after @ in the tap
		// command.
		Host.Do("tap ButtonSwitch.sendIdx @" + Cards.Mini(2));
		Assert.True(GlobalManager.instance.mCardManager.mSelectCard.gameObject.activeSelf);
		Host.Do("tap CardManager.EquipCard");
		// Equipping moves the default flag: one stored row for card 2 and none for card 1, and the
		// lobby card follows to card 2.
		Assert.Equal(1, Db.Count("CardId = 2 And IsDefault = 1"));
		Assert.Equal(0, Db.Count("CardId = 1 And IsDefault = 1"));
		Assert.Equal(2, Play.Find<LobbyManager>().mCard.mAvatarInfo.Aid);
	}

	[Fact]
	public void ReinforcingSpendsGoldAndMaterialsForExperience()
	{
		StartWithCards(new[] { 10, 1, 1, 1 }, new[] { 11, 1, 1, 1 }, new[] { 12, 1, 1, 1 });
		int gold = Db.Get("Point");
		Host.Do("tap CardManager.force");
		Host.Do("tap ButtonSwitch.sendIdx @" + Cards.Mini(10));
		Host.Do("tap CardManager.OpenMaterialWindow");
		Host.Do("tap ButtonSwitch.sendIdx @Card_11");
		Host.Do("tap ButtonSwitch.sendIdx @Card_12");
		// Two material cards make a price label of 80. The same amount is later taken from both
		// the stored Point value and Play.DB.mUserGold.
		Assert.Equal("80", Play.Find<MaterialWindow>().mPriceLabel.text);

		Host.Do("tap MaterialWindow.force");
		Host.Do("tap NormalPop.ButtonB");
		// The wait runs the player on for eight seconds, so results that arrive over several
		// frames are in place before the checks.
		Host.Do("wait 8");
		Assert.Equal(8, Play.DB.mAvatars[10].Xp);
		Assert.False(Play.DB.mAvatars.ContainsKey(11));
		Assert.Equal(0, Db.Count("CardId In (11, 12)"));
		Assert.Equal(gold - 80, Db.Get("Point"));
		Assert.Equal(gold - 80, Play.DB.mUserGold);
	}

	[Fact]
	public void CombiningTwoCardsMakesANewOne()
	{
		StartWithCards(new[] { 10, 2, 1, 1 }, new[] { 11, 3, 2, 1 });
		Host.Do("tap CardManager.combine");
		Host.Do("tap ButtonSwitch.sendIdx @" + Cards.Mini(10));
		Host.Do("tap ButtonSwitch.sendIdx @" + Cards.Mini(11));
		Host.Do("tap CombineUI.normalCombine");
		Host.Do("tap NormalPop.ButtonB");
		Host.Do("wait 8");

		Assert.Equal(0, Db.Count("CardId In (10, 11)"));
		// Single also proves that cards 10 and 11 have left the in-memory list, because either of
		// them would match Aid > 2 as well.
		AvatarInfo made = Play.DB.mAvatars.Values.Single(a => a.Aid > 2);
		Assert.InRange(made.ChId, 1, 3);
		Assert.Equal(1, Db.Count("CardId = " + made.Aid + " And CharId = " + made.ChId + " And Grade = " + made.Grade));
		Assert.Equal(Db.Count("1 = 1"), Play.DB.mAvatars.Count);
	}

	[Fact]
	public void TwoGradeOneCardsCanMixIntoGradeTwo()
	{
		string folder = Play.NewFolder();
		Play.Start(folder);
		// Range(10, 200) gives ids 10 to 209. The loop pairs them as (10,11), (12,13) … (208,209),
		// which makes 100 mixes and so 100 new cards, all with ids of 210 and up.
		Cards.Add(folder, Enumerable.Range(10, 200).Select(id => new[] { id, 1, 1, 1 }).ToArray());
		Answer answer = Answer.Make();
		for (int id = 10; id < 210; id += 2)
			GlobalManager.instance.mServer.CardMix(answer.gameObject, "On", new[] { id, id + 1 });
		Host.Do("wait 1");
		Assert.Equal(100, Db.Count("CardId >= 210"));
		// The grade counts are checked as ranges, not exact numbers, because a mix's outcome
		// varies. At least one of the 100 must reach grade 2.
		Assert.InRange(Db.Count("CardId >= 210 And Grade = 2"), 1, 30);
		Assert.InRange(Db.Count("CardId >= 210 And Grade = 3"), 0, 8);
	}

	[Fact]
	public void CardsBoughtAfterACombinePickOrInReinforceAreListed()
	{
		StartWithCards(new[] { 10, 1, 1, 1 });
		Db.Set("Point", 20000);
		CardManager manager = GlobalManager.instance.mCardManager;
		Host.Do("tap CardManager.combine");
		Host.Do("tap ButtonSwitch.sendIdx @" + Cards.Mini(10));
		Host.Do("tap CardManager.character");
		foreach (string mode in new[] { "character", "force" })
		{
			Host.Do("tap CardManager." + mode);
			// Play.Log returns what was logged while the action ran, so an exception anywhere in
			// buying and closing fails the test.
			Assert.DoesNotContain("Exception", Play.Log(() =>
			{
				Host.Do("tap CardManager.OpenCardShop");
				Host.Do("tap BuyPop.ClickSlot 0");
				Host.Do("tap NormalPop.ButtonB");
				Host.Do("tap CardView.close");
			}));
			Assert.Equal(Play.DB.mAvatars.Count, manager.mMiniCardList.Count);
		}
		// One seeded card plus the two defaults makes 3, and each slot 0 pack adds five: 3 + 5 + 5
		// = 13 after both modes.
		Assert.Equal(13, manager.mMiniCardList.Count);
	}

	[Fact]
	public void ACardPackIsBoughtOpenedAndPagedToItsLastCard()
	{
		Play.Start();
		Db.Set("Point", 20000);
		Host.Do("tap LobbyManager.CardManagerDelegate");
		Host.Do("tap CardManager.OpenCardShop");
		Host.Do("tap BuyPop.ClickSlot 1");
		Host.Do("tap NormalPop.ButtonB");
		// From the two default cards, the slot 1 pack brings the count to 13, which is eleven new
		// cards, at a cost of 10000 of the 20000 points.
		Assert.Equal(13, Play.DB.mAvatars.Count);
		Assert.Equal(13, Db.Count("1 = 1"));
		Assert.Equal(10000, Db.Get("Point"));
		Assert.Equal(10000, Play.DB.mUserGold);

		CardView view = GlobalManager.instance.mCardView;
		Host.Do("tap CardView.SetDetail");
		Host.Do("wait 5");
		// The eleven new cards fill the ten slots of the first page, so slot 9 is shown. The next
		// page holds the one card left, so only slot 0 is shown.
		Assert.True(view.mCards[9].gameObject.activeSelf);
		Host.Do("tap CardView.nextPage");
		Assert.True(view.mCards[0].gameObject.activeSelf);
		Assert.False(view.mCards[1].gameObject.activeSelf);
		Host.Do("tap CardView.close");
		Assert.Equal(13, GlobalManager.instance.mCardManager.mMiniCardList.Count);
	}

	[Fact]
	public void CardJobsRefuseWhatTheyCannotDo()
	{
		StartWithCards(new[] { 10, 1, 1, 1 }, new[] { 11, 1, 1, 1 });
		Db.Set("Point", 0);
		Host.Do("tap CardManager.force");
		Host.Do("tap ButtonSwitch.sendIdx @" + Cards.Mini(10));
		Host.Do("tap CardManager.OpenMaterialWindow");
		Host.Do("tap MaterialWindow.force");
		// With no material picked, the refusal comes before any confirm step.
		Assert.Equal(Loc("MustSelect1Material"), Popup.mDisc.text);
		Host.Do("tap ButtonSwitch.sendIdx @Card_11");
		Host.Do("tap MaterialWindow.force");
		Host.Do("tap NormalPop.ButtonB");
		Host.Do("wait 8");
		// With 0 points the server refuses the reinforce, and material card 11 stays stored.
		Assert.Equal(Loc("Server_NotEnoughGold"), Popup.mDisc.text);
		Assert.Equal(1, Db.Count("CardId = 11"));

		Host.Do("tap CardManager.combine");
		Host.Do("tap ButtonSwitch.sendIdx @" + Cards.Mini(10));
		Host.Do("tap CombineUI.normalCombine");
		Assert.Equal(Loc("MustSelect2Card"), Popup.mDisc.text);

		Answer answer = Answer.Make();
		GlobalManager.instance.mServer.CardMix(answer.gameObject, "On", new[] { 10 });
		Host.Do("wait 1");
		// Called straight through the server, a mix of a single card and a change to card 999,
		// which is not owned, get codes 5002 and 4001 in the last reply.
		Assert.Equal(5002, answer.Last.GetInt("Code"));
		GlobalManager.instance.mServer.ChangeAvatar(answer.gameObject, "On", 999);
		Host.Do("wait 1");
		Assert.Equal(4001, answer.Last.GetInt("Code"));

		Host.Do("tap CardManager.OpenCardShop");
		Host.Do("tap BuyPop.ClickSlot 0");
		Host.Do("tap NormalPop.ButtonB");
		Assert.Equal(Loc("Server_NotEnoughGold"), Popup.mDisc.text);
		Host.Do("tap BuyPop.ClickSlot 3");
		Host.Do("tap NormalPop.ButtonB");
		Assert.Equal(Loc("Server_NotEnoughCrystal"), Popup.mDisc.text);
		// Only the two default and two seeded rows remain, so none of the refused buys stored a
		// card.
		Assert.Equal(4, Db.Count("1 = 1"));

		// Padding the in-memory list to 196 means a slot 0 pack, five cards as counted above,
		// would pass 200. ClickSlot itself then refuses with the Cant200 text plus a newline,
		// before any confirm tap.
		for (int i = 100; Play.DB.mAvatars.Count < 196; i++) Play.DB.mAvatars.Add(i, new AvatarInfo { Aid = i });
		Host.Do("tap BuyPop.ClickSlot 0");
		Assert.Equal(Loc("Cant200") + "\n", Popup.mDisc.text);
	}
}
