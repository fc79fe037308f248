/*
 * Lets the player pick up to five owned cards and asks the server to merge them into a new card.
 * Picking a card moves its AvatarInfo out of the shared avatar store and the mini-card list into
 * mSelectCardList. cardClose and CloseCombine move it back, and refreshList redraws the five slots
 * from that list after every change. The normal-combine button opens a confirm popup whose Ok
 * choice runs NCombine, and OnCombineComplete handles the server reply. The roulette and
 * showResultCardInfo coroutines share mRouletteCnt to time a spinning result card.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CombineUI : MonoBehaviour 
{
	public CardManager mCardManager;
	public Card[] mCards; // 선택한 카드
	public UIButtonMessage[] mXBtn; // 각 카드 별 X버튼
	public GameObject mDisc; // 카드를 선택하세요!
	public GameObject mButtons; // 일반 조합, 럭키 조합 버튼
	public UIButtonMessage mNormalBtn; // 일반 조합 버튼
	public UISprite mNormalBalloon; // 일반 조합 불가 말풍선
	public UIButtonMessage mLuckyBtn; // 럭키 조합 버튼
	public GameObject mResultSlot; // 결과 카드 슬롯
	public Card mResultCard; // 결과 카드
	public PackedSprite mCombine_Eff; // 조합 이펙트
	public GameObject mResultParticle_Eff; // 등장 이펙트
	public SpriteFadeTimeOut mGoldCard_Eff;

	/// <summary>
	/// Shared spin counter: roulette adds one every 0.05 s and stops at 1000, and
	/// showResultCardInfo waits for it to reach 20 before revealing the result.
	/// </summary>
	private int mRouletteCnt; // 회전시키는 카운트
	private AvatarInfo mAvatarInfo; // 등장하는 카드 정보

	public GameObject mFinalWindow; // 파이널 윈도우
	public Card finalCardInfo; // 파이널 카드
	public Stat finalCardStat; // 파이널 스탯

	/// <summary>
	/// Selection in pick order; entry i is drawn in mCards[i] with mXBtn[i].
	/// </summary>
	private List<AvatarInfo> mSelectCardList = new List<AvatarInfo>();

	void Start()
	{
		mNormalBtn.target = this.gameObject;
		mLuckyBtn.target = this.gameObject;
		mNormalBtn.functionName = "normalCombine";
		mLuckyBtn.functionName = string.Empty;
	}

	public void SetCombine()
	{
		this.gameObject.SetActive(true);
	}

	public void ClickMiniCard(int avatarID)
	{
		// refreshList draws five slots, so a sixth pick is ignored.
		if(mSelectCardList.Count >= 5)
		{
			return;
		}

		if(mCardManager.mEquipCardID == avatarID)
		{
			return;
		}

		if(mSelectCardList.Contains(mCardManager.mMiniCardList[avatarID].mAvatarInfo) == false)
		{
			mSelectCardList.Add(mCardManager.mMiniCardList[avatarID].mAvatarInfo);
		}
		// From here the card is held by mSelectCardList instead of the avatar store and mini-card
		// list, until cardClose or CloseCombine returns it or a successful combine consumes it.
		GlobalManager.instance.mGameDB.mAvatars.Remove(avatarID);
		mCardManager.RemoveMiniCard(avatarID);

		refreshList();
	}

	private void refreshList()
	{
		for(int i=0; i < 5; i++)
		{
			mCards[i].gameObject.SetActive(false);
			mXBtn[i].gameObject.SetActive(false);
		}

		int index = 0;
		foreach(AvatarInfo avatarInfo in mSelectCardList)
		{
			mCards[index].SetCard(avatarInfo);
			mCards[index].gameObject.SetActive(true);
			mXBtn[index].gameObject.SetActive(true);
			index++;
		}

		if(mSelectCardList.Count == 0)
		{
			mButtons.gameObject.SetActive(false);
			mDisc.gameObject.SetActive(true);
		}
		else
		{
			mButtons.gameObject.SetActive(true);
			mDisc.gameObject.SetActive(false);
		}
	}

	private void cardClose(int index)
	{
		Debug.Log("cardClose : " + index);
		mCards[index].gameObject.SetActive(false);
		mXBtn[index].gameObject.SetActive(false);
		// The key comes from the slot's card and the value from the list at the same index;
		// refreshList keeps the two aligned, and removing the entry shifts later picks down one
		// slot.
		GlobalManager.instance.mGameDB.mAvatars.Add(mCards[index].mAvatarInfo.Aid, mSelectCardList[index]);
		mCardManager.makeMiniCard(mSelectCardList[index]);
		mCardManager.mMiniCardGrid.Reposition();
		mSelectCardList.RemoveAt(index);

		refreshList();
	}

	private void normalCombine()
	{
		// A combine needs at least two cards; zero or one shows an error popup instead.
		if(mSelectCardList.Count <= 1)
		{
			buyerror(Localization.instance.Get("MustSelect2Card"));
			return;
		}

		// The string array lines up with the Cancel and Ok labels, and only the Ok entry names a
		// method, NCombine.
		GlobalManager.instance.mNormalPop.SetNormalPop(Localization.instance.Get("CardCombine"), Localization.instance.Get("CombineToNew"), false, Localization.instance.Get("Cancel"), Localization.instance.Get("Ok"), this.gameObject, new string[]{string.Empty, "NCombine"}, string.Empty);
	}

	private void NCombine()
	{
		int[] AIdList = new int[mSelectCardList.Count];
		int index = 0;
		foreach(AvatarInfo avatarInfo in mSelectCardList)
		{
			AIdList[index] = avatarInfo.Aid;
			index++;
		}

		GlobalManager.instance.mServer.CardMix(this.gameObject, "OnCombineComplete", AIdList);
		GlobalManager.instance.SetLoading(false, true);
		mCardManager.mForceMachine.SetForce();
	}

	IEnumerator roulette()
	{
		// 랜덤 소리효과
		int random = MTRandom.Range(0, 2);
		// At 0.05 s per step, 1000 steps take about 50 seconds unless StopCoroutine("roulette")
		// ends it first; that call only affects a coroutine started with the same string name.
		while(mRouletteCnt < 1000)
		{
			yield return new WaitForSeconds(0.05f);
			GlobalManager.instance.Eff_Sound("Roulette"+random);
			mResultCard.SetCard(randomInfo());
			mRouletteCnt++;
		}
	}

	private AvatarInfo randomInfo()
	{
		AvatarInfo avatarInfo = new AvatarInfo();
		avatarInfo.Aid = 0;
		avatarInfo.ChId = MTRandom.Range(1,4);
		avatarInfo.Grade = MTRandom.Range(1,4);
		avatarInfo.Lv = MTRandom.Range(1,6);
		avatarInfo.Xp = 0;
		avatarInfo.Default = false;
		return avatarInfo;
	}

	private void luckyCombine()
	{

	}

	private void OnCombineComplete(JSONObject data)
	{
		GlobalManager.instance.SetLoading(false, false);
		Debug.Log("OnCombineComplete : " + data);

		// A nonzero Code is a failure: the server's Message is shown, the spin is stopped, and the
		// selection is left as it was.
		if(data.GetInt("Code") != 0)
		{
			buyerror(data.GetString("Message"));
			StopCoroutine("roulette");

			return;
		}

		AvatarInfo avatarInfo = new AvatarInfo();
		avatarInfo.Aid = data.GetInt("AId");
		avatarInfo.ChId = data.GetInt("ChId");
		avatarInfo.Grade = data.GetInt("Grade");
		avatarInfo.Lv = data.GetInt("Lv");
		avatarInfo.Xp = data.GetInt("Xp");

		mAvatarInfo = avatarInfo;
		// On success the selected cards are consumed, because the list is cleared without
		// returning them to the avatar store.
		mSelectCardList.Clear();
		refreshList();

		mCardManager.mForceMachine.DoAnim(mAvatarInfo);
	}

	IEnumerator showResultCardInfo()
	{
		// Polls every frame until the roulette has spun 20 times, about one second when counting
		// from zero.
		while (mRouletteCnt < 20)
		{
			yield return null;
		}

		// 펑
		GlobalManager.instance.Eff_Sound("RoulettePang");
		mGoldCard_Eff.Fade();
		mResultCard.SetCard(mAvatarInfo);
		mResultParticle_Eff.SetActive(true);
		StopCoroutine("roulette");
		mCombine_Eff.gameObject.SetActive(false);
		mSelectCardList.Clear();
		refreshList();
		GlobalManager.instance.mGameDB.mAvatars.Add(mAvatarInfo.Aid, mAvatarInfo);
		mCardManager.setMiniCards();

		yield return new WaitForSeconds(0.85f);
		mResultParticle_Eff.SetActive(false);
		mResultSlot.SetActive(false);
		mFinalWindow.SetActive(true);
		finalCardInfo.SetCard(mAvatarInfo);
		finalCardStat.SetStat(mAvatarInfo);
	}

	public void ResultComplete()
	{
		mResultCard.SetCard(mAvatarInfo);
		GlobalManager.instance.mGameDB.mAvatars.Add(mAvatarInfo.Aid, mAvatarInfo);
		mCardManager.setMiniCards();

	}

	private void close()
	{
		mFinalWindow.SetActive(false);
	}

	private void buyerror(string disc)
	{
		GlobalManager.instance.mNormalPop.SetNormalPop(Localization.instance.Get("BuyError"), disc, true, string.Empty, Localization.instance.Get("Ok"), this.gameObject, new string[]{string.Empty, string.Empty}, string.Empty);
	}

	public void CloseCombine()
	{
		int count = mSelectCardList.Count;
		for(int i=0; i < count; i++)
		{
			mCards[i].gameObject.SetActive(false);
			mXBtn[i].gameObject.SetActive(false);
			GlobalManager.instance.mGameDB.mAvatars.Add(mSelectCardList[i].Aid, mSelectCardList[i]);
			mCardManager.makeMiniCard(mSelectCardList[i]);
		}
		mCardManager.mMiniCardGrid.Reposition();
		mSelectCardList.Clear();

		refreshList();
	}
}
