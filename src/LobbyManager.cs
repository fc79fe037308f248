/*
 * Runs the lobby scene. On start it hides the card-manager, mini-card and shop panels, then opens
 * either the shop or the main and rank panels, depending on IsGameToReady. It also shows the
 * player's default card and, once, any pending daily bonus. Button handlers switch panels after a
 * 0.15 s delay through coroutines.
 */
using UnityEngine;
using System.Collections;

public class LobbyManager : MonoBehaviour 
{
	public GameDB mGameDB;
	public UIButtonMessage mCardManagerBtn; // 카드 관리 버튼
	public UIButtonMessage mReadyBtn; // 플레이 버튼
	public Card mCard;
	public Stat mStat;

	public UIPanel mUI;
	public UIPanel mRankUI;
	public CardManager mCardManagerUI;
	public UIPanel mMiniCardUI;
	public ShopManager mShopUI; // 상점
	public UIPanel mShopListUI; // 상점 리스트
	public Option mOption; // 옵션
	public DailyCard mDailyCard;

	void Start()
	{
		// Without the global manager nothing is set up, since every later step reads from it.
		if(GlobalManager.instance == null)
		{
			return;
		}

		GlobalManager.instance.SetLoading(false, false);
		mGameDB = GlobalManager.instance.mGameDB;
		GlobalManager.instance.mCardManager = mCardManagerUI;
		GlobalManager.instance.mIndicator.gameObject.SetActive(true);
		setUserProperty();
		mCardManagerUI.gameObject.SetActive(false);
		mMiniCardUI.gameObject.SetActive(false);
		mShopUI.gameObject.SetActive(false);
		mShopListUI.gameObject.SetActive(false);

		// This flag sends a returning player straight to the shop; viewShop clears it, so it
		// applies only once.
		if(GlobalManager.instance.IsGameToReady)
		{
			viewShop();
		}
		else
		{
			mUI.gameObject.SetActive(true);
			mRankUI.gameObject.SetActive(true);
		}

		SetDefaultCard();
		if(mGameDB.mBonusAvatar != null)
		{
			mDailyCard.SetDailyBonus(mGameDB.mBonusAvatar, mGameDB.mDailyBonusCash);
			// Cleared after showing, so the bonus does not appear again on a later lobby start.
			mGameDB.mBonusAvatar = null;
		}

		//레드닷 리셋
		GlobalManager.instance.mShopDB.Reset();
	}

	void Init()
	{
	}

	// 유저 정보.
	private void setUserProperty()
	{
		// Skips the indicator update only when the manager exists but the DB reference is still
		// unset.
		if(GlobalManager.instance != null && mGameDB == null)
		{
			return;
		}
		
		GlobalManager.instance.mIndicator.UpdateInfo();
	}

	// default card
	public void SetDefaultCard()
	{
		// The first avatar flagged Default in enumeration order becomes the current avatar; with
		// none flagged, the card and stats keep their previous contents.
		foreach(var avatar in GlobalManager.instance.mGameDB.mAvatars)
		{
			if(avatar.Value.Default)
			{
				GlobalManager.instance.mGameDB.mNowAvatar = avatar.Value;
				mCard.SetCard(avatar.Value);
				mStat.SetStat(avatar.Value);
				break;
			}
		}
	}
	
	private void CardManagerDelegate()
	{
		StartCoroutine(goCardManager(0.15f));
	}

	IEnumerator goCardManager(float time)
	{
		yield return new WaitForSeconds(time);
		mCardManagerUI.gameObject.SetActive(true);
		mMiniCardUI.gameObject.SetActive(true);
		mCardManagerUI.EnterCardManager();
		mUI.gameObject.SetActive(false);
		mRankUI.gameObject.SetActive(false);
		mShopUI.gameObject.SetActive(false);
		mShopListUI.gameObject.SetActive(false);
	}
	
	private void ReadyDelegate()
	{
		Debug.Log("dsadssdf");
		StartCoroutine(goShop(0.15f));
	}

	IEnumerator goShop(float time)
	{
		yield return new WaitForSeconds(time);
		viewShop();
	}

	private void viewShop()
	{
		Debug.Log("viewShop");
		GlobalManager.instance.IsGameToReady = false;
		mShopUI.gameObject.SetActive(true);
		mShopUI.SetRecommandShop();
		mShopListUI.gameObject.SetActive(true);
		mUI.gameObject.SetActive(false);
		mRankUI.gameObject.SetActive(false);
	}

	private void ViewOption()
	{
		mOption.SetOption();
	}

	private void LeftWeekTime()
	{
	}

	private void buyerror(string disc)
	{
		// The Ok slot names buyCan, so confirming the error opens the buy popup.
		GlobalManager.instance.mNormalPop.SetNormalPop(Localization.instance.Get("BuyError"), disc, true, string.Empty, Localization.instance.Get("Ok"), this.gameObject, new string[]{string.Empty, "buyCan"}, string.Empty);
	}

	private void buyCan()
	{
		GlobalManager.instance.mBuyPop.gameObject.SetActive(true);
		GlobalManager.instance.mBuyPop.SetBuyCan();
	}
}
