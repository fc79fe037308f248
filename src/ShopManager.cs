/*
 * Runs the pre-game shop: four fixed recommended item slots, a booster slot filled by a
 * server-chosen roulette draw, and a start button that reports bought items to the server before
 * loading the game scene. Item rows are string arrays laid out as the field comment describes and
 * are handed to ShopSlot.SetSlot. Server replies arrive through callbacks named by string on this
 * object. The roulette coroutine is started and stopped by name so that OnRouletteComplete and
 * viewResult can end it. Booster flags in the shared shop database are cleared when a new result
 * arrives and when the shop is left.
 */
using UnityEngine;
using System.Collections;

public class ShopManager : MonoBehaviour {

	public UIPanel mLobby;
	public UIPanel mRankList;

	public UIPanel mShopList;

	public UIButtonMessage mStartBtn;
	public UIButtonMessage mPullBtn;
	public UIButtonMessage mSkipBtn;
	public UIButtonMessage mRetryBtn;
	public UILabel mRetryPriceLabel;

	public ShopSlot[] mRecommandSlot;

	public BoostSlot mBoosterSlot;

	public UILabel mDisc;

	// 제비뽑기 결과.
	private string[] mResult;

	/* 캐릭터 상세 설명
	 * index 0 : type (mHp, mMagnetic, mDemageUp, mLifeHealCan, mGoldUp, mShield, mLastSpurt, mSuperJump
	 * index 1 : level (lv.1, lv.2, lv.3, Max);
	 * index 2 : Name
	 * index 3 : disc
	 * index 4 : upgradeText
	 * index 5 : price
	 * index 6 : button type (puruchase, upgrade);
	 * */
	private string[] mHpLv0 = {"Hp", "0", "체력 업", "게임 시작 시 기본 체력의 10%를 추가\n획득합니다.", "", "100", "구입"};
	private string[] mHpLv1 = {"Hp", "1", "Lv.1 체력 업", "게임 시작 시 기본 체력의 10%를 추가\n획득합니다.", "업그레이드 시\n15%추가", "50", "업그레이드"};
	private string[] mHpLv2 = {"Hp", "2", "Lv.2 체력 업", "게임 시작 시 기본 체력의 15%를 추가\n획득합니다.", "업그레이드 시\n20%추가", "75", "업그레이드"};
	private string[] mHpLv3 = {"Hp", "3", "Lv.3 체력 업", "게임 시작 시 기본 체력의 20%를 추가\n획득합니다.", "추가 업그레이드 없음", "0", ""};

	private string[] mShieldLv0 = {"Shield", "0", "쉴드", "게임 시작 시 충격으로 부터 1회 보호 가능한\n쉴드를 획득합니다.", "", "200", "구입"};
	private string[] mShieldLv1 = {"Shield", "1", "Lv.1 쉴드", "게임 시작 시 충격으로 부터 1회 보호 가능한\n쉴드를 획득합니다.", "업그레이드 시\n2회 보호", "50", "업그레이드"};
	private string[] mShieldLv2 = {"Shield", "2", "Lv.2 쉴드", "게임 시작 시 충격으로 부터 2회 보호 가능한\n쉴드를 획득합니다.", "업그레이드 시\n3회 보호", "75", "업그레이드"};
	private string[] mShieldpLv3 = {"Shield", "3", "Lv.3 쉴드", "게임 시작 시 충격으로 부터 3회 보호가능한\n쉴드를 획득합니다.", "추가 업그레이드 없음", "0", ""};

	private string[] mWaveJumpLv0 = {"WaveJump", "0", "슈퍼 점프", "게임 시작 시 5 웨이브를 점프합니다.\n자신의 최고 웨이브 기록을 넘지 못합니다.", "", "500", "구입"};
	private string[] mWaveJumpLv1 = {"WaveJump", "1", "Lv.1 슈퍼 점프", "게임 시작 시 5 웨이브를 점프합니다.\n자신의 최고 웨이브 기록을 넘지 못합니다.", "업그레이드 시\n10 웨이브 점프", "50", "업그레이드"};
	private string[] mWaveJumpLv2 = {"WaveJump", "2", "Lv.2 슈퍼 점프", "게임 시작 시 10 웨이브를 점프합니다.\n자신의 최고 웨이브 기록을 넘지 못합니다.", "업그레이드 시\n20 웨이브 점프", "75", "업그레이드"};
	private string[] mWaveJumppLv3 = {"WaveJump", "3", "Lv.3 슈퍼 점프", "게임 시작 시 20 웨이브를 점프합니다.\n자신의 최고 웨이브 기록을 넘지 못합니다.", "추가 업그레이드 없음", "0", ""};

	private string[] mSpurtLv0 = {"Spurt", "0", "스퍼트", "게임 종료 시 보유 카드 중 랜덤으로 캐릭터 교체 후\n수 초간 플레이 할 수 있습니다.", "", "300", "구입"};
	private string[] mSpurtLv1 = {"Spurt", "1", "Lv.1 스퍼트", "게임 종료 시 보유 카드 중 랜덤으로 캐릭터 교체 후\n수 초간 플레이 할 수 있습니다.", "업그레이드 시\n상위 클래스 교체", "50", "업그레이드"};
	private string[] mSpurtLv2 = {"Spurt", "2", "Lv.2 스퍼트", "게임 종료 시 보유 카드 중 높은 등급의 캐릭터로 교체 후\n수 초간 플레이 할 수 있습니다.", "업그레이드 시\n현재 캐릭터로 이어하기", "75", "업그레이드"};
	private string[] mSpurtLv3 = {"Spurt", "3", "Lv.3 스퍼트", "게임 종료 시 자신의 캐릭터로 수 초간 플레이\n 할 수 있습니다.", "추가 업그레이드 없음", "0", ""};

	private string[] mBoostDefault = {"Default", "0", "", "당기기를 눌러 부스팅\n할 아이템을 골라 보세\n요.", "", "500", ""};

	private string[] mMagneticLv0 = {"Magnetic", "0", "자석 업", "자석 아이템의 지속\n시간이 증가합니다.", "업그레이드 시\n지속시간 증가", "300", "업그레이드"};
	private string[] mMagneticLv1 = {"Magnetic", "1", "Lv.1 자석 업", "자석 아이템의 지속 시간이 증가합니다.", "업그레이드 시\n지속시간 증가", "50", "업그레이드"};
	private string[] mMagneticLv2 = {"Magnetic", "2", "Lv.2 자석 업", "자석 아이템의 지속 시간이 증가합니다.", "업그레이드 시\n지속시간 증가", "75", "업그레이드"};
	private string[] mMagneticLv3 = {"Magnetic", "3", "Lv.3 자석 업", "자석 아이템의 지속 시간이 증가합니다.", "추가 업그레이드 없음", "0", ""};

	private string[] mRecoverLv0 = {"Recover", "0", "회복", "체력 회복 아이템의\n회복률이 증가합니다.", "업그레이드 시\n회복률 증가", "300", "업그레이드"};
	private string[] mRecoverLv1 = {"Recover", "1", "Lv.1 회복", "체력 회복률이 증가합니다.", "업그레이드 시\n회복률 증가", "50", "업그레이드"};
	private string[] mRecoverLv2 = {"Recover", "2", "Lv.2 회복", "체력 회복률이 증가합니다.", "업그레이드 시\n회복률 증가", "75", "업그레이드"};
	private string[] mRecoverLv3 = {"Recover", "3", "Lv.3 회복", "체력 회복률이 증가합니다.", "추가 업그레이드 없음", "0", ""};

	private string[] mDemageLv0 = {"Demage", "0", "데미지 업", "데미지 업 아이템의\n지속 시간이 증가합니다.", "업그레이드 시\n지속시간 증가", "300", "업그레이드"};
	private string[] mDemageLv1 = {"Demage", "1", "Lv.1 데미지 업", "데미지 업 아이템의 지속 시간이 증가합니다.", "업그레이드 시\n지속시간 증가", "50", "업그레이드"};
	private string[] mDemageLv2 = {"Demage", "2", "Lv.2 데미지 업", "데미지 업 아이템의 지속 시간이 증가합니다.", "업그레이드 시\n지속시간 증가", "75", "업그레이드"};
	private string[] mDemageLv3 = {"Demage", "3", "Lv.3 데미지 업", "데미지 업 아이템의 지속 시간이 증가합니다.", "추가 업그레이드 없음", "0", ""};

	private string[] mGoldLv0 = {"Gold", "0", "골드 업", "게임 플레이 중 금화\n획득 시 기존 금화의 X2\n추가 지급 됩니다.", "", "300", "구입"};
	private string[] mGoldLv1 = {"Gold", "1", "Lv.1 골드 업", "게임 플레이 중 금화 획득 시 기존 금화의\n10% 추가 지급 됩니다.", "업그레이드 시\n20% 추가 지급", "75", "업그레이드"};
	private string[] mGoldLv2 = {"Gold", "2", "Lv.2 골드 업", "게임 플레이 중 금화 획득 시 기존 금화의\n20% 추가 지급 됩니다.", "업그레이드 시\n30% 추가 지급", "100", "업그레이드"};
	private string[] mGoldLv3 = {"Gold", "3", "Lv.3 골드 업", "게임 플레이 중 금화 획득 시 기존 금화의\n30% 추가 지급 됩니다.", "추가 업그레이드 없음", "0", ""};

	private string[] mSpecRecoverLv0 = {"Spec", "0", "궁회복", "궁극기 쿨타임 회복\n아이템의회복률이\n증가합니다.", "업그레이드 시\n회복률 증가", "300", "업그레이드"};


	private GameObject[] mRandomObj;
	private GameObject[] mResultRanObj;

	/**
	 * 선택된 아이템 리스트.
	 * method : id_level 
	 */
	public System.Collections.Generic.List<int> mSelectItemList = new System.Collections.Generic.List<int>();

	private int mTmpRoulettePrice;
	private int mRoullettePrice = 500;

	private int mRouletteCnt;
	private float mPassedTime;

	/// <summary>
	/// Replaces the level-0 rows with localized text and new prices, so those field initializers
	/// never reach a slot; for example, Hp is sold at 1000, not 100. Awake must run before
	/// SetRecommandShop, which reads these rows.
	/// </summary>
	void Awake() 
	{
		mHpLv0 = new string[] {"Hp", "0", getLoc("HpUp"), getLoc("HpUpDisc"), "", "1000", getLoc("Purchase")};
		mShieldLv0 = new string[] {"Shield", "0", getLoc("Shield"), getLoc("ShieldDisc"), "", "200", getLoc("Purchase")};
		mWaveJumpLv0 = new string[] {"WaveJump", "0", getLoc("SuperJump"), getLoc("SuperJumpDisc"), "", "600", getLoc("Purchase")};
		mSpurtLv0 = new string[] {"Spurt", "0", getLoc("Spurt"), getLoc("SpurtDisc"), "", "800", getLoc("Purchase")};
		
		mBoostDefault = new string[] {"Default", "0", "", getLoc("S_BoosterDisc"), "", "500", ""};
		
		mMagneticLv0 = new string[] {"Magnetic", "0", getLoc("Magnetic"), getLoc("MagneticDisc"), getLoc("UpgradeMagneticDisc"), "300", getLoc("Upgrade")};
		mRecoverLv0 = new string[] {"Recover", "0", getLoc("Recover"), getLoc("RecoverDisc"), getLoc("UpgradeRecoverDisc"), "300", getLoc("Upgrade")};
		mDemageLv0 = new string[] {"Demage", "0", getLoc("Damage"), getLoc("DamageDisc"), getLoc("UpgradeDamageDisc"), "300", getLoc("Upgrade")};
		mGoldLv0 = new string[] {"Gold", "0", getLoc("GoldUp"), getLoc("GoldUpDisc"), "", "300", getLoc("Upgrade")};
		mSpecRecoverLv0 = new string[] {"Spec", "0", getLoc("SpecRecover"), getLoc("SpecRecoverDisc"), getLoc("UpgradeSpecDisc"), "300", getLoc("Upgrade")};

		// The booster slot shows the default prompt row until a draw or a stored booster id
		// replaces it.
		mResult = mBoostDefault;

		// These are the fourteen highlight objects the roulette steps through, in this order;
		// roulette indexes with %14, so the count must stay 14 if this list changes.
		mRandomObj = new GameObject[] 
		{mBoosterSlot.mMagnetic[1], mBoosterSlot.mDemageUp[1], mBoosterSlot.mLifeHealCan[1], mBoosterSlot.mGoldUp[1], 
			mBoosterSlot.mDemageUp[1], mBoosterSlot.mGoldUp[1], mBoosterSlot.mMagnetic[1], mBoosterSlot.mGoldUp[1], 
			mBoosterSlot.mLifeHealCan[1], mBoosterSlot.mGoldUp[1], mBoosterSlot.mMagnetic[1], mBoosterSlot.mDemageUp[1],
			mBoosterSlot.mGoldUp[1], mBoosterSlot.mLifeHealCan[1]};

		// This array is indexed by booster id minus one: 1 damage up, 2 magnetic, 3 gold up, 4
		// life heal, 5 special recover, matching the cases in GetResult.
		mResultRanObj = new GameObject[]
		{mBoosterSlot.mDemageUp[0], mBoosterSlot.mMagnetic[0], mBoosterSlot.mGoldUp[0], 
			mBoosterSlot.mLifeHealCan[0], mBoosterSlot.mSpecRecover[0]};

		mRetryPriceLabel.text = mRoullettePrice.ToString();
	}

	/// <summary>
	/// A nonzero stored booster id restores that booster into the slot and flags, just as a fresh
	/// draw would.
	/// </summary>
	public void SetRecommandShop() 
	{
		mBoosterSlot.SetSlot(mResult);

		// Default Shop.
		mRecommandSlot[0].SetSlot(mHpLv0);
		mRecommandSlot[1].SetSlot(mShieldLv0);
		mRecommandSlot[2].SetSlot(mSpurtLv0);
		mRecommandSlot[3].SetSlot(mWaveJumpLv0);
		
		if (GlobalManager.instance.mGameDB.mBoosterID != 0) 
		{
			GetResult(GlobalManager.instance.mGameDB.mBoosterID);
		}
		
	}
	
	void Back() 
	{
		StartCoroutine (goHome (0.15f));
	}
	
	// goback
	IEnumerator goHome (float time) 
	{
		yield return new WaitForSeconds (time);
		this.gameObject.SetActive (false);
		mShopList.gameObject.SetActive (false);
		mLobby.gameObject.SetActive (true);
		mRankList.gameObject.SetActive (true);
		
		// Five recommended slots are closed here, so mRecommandSlot needs at least five entries
		// even though SetRecommandShop fills four.
		mBoosterSlot.close ();
		mRecommandSlot[0].close ();
		mRecommandSlot[1].close ();
		mRecommandSlot[2].close ();
		mRecommandSlot[3].close ();
		mRecommandSlot[4].close ();
		
		// Clearing these flags drops any drawn booster when the shop is left.
		GlobalManager.instance.mShopDB.Magnetic = false;
		GlobalManager.instance.mShopDB.DemageUp = false;
		GlobalManager.instance.mShopDB.EnergyCan = false;
		GlobalManager.instance.mShopDB.GoldUp = false;
		GlobalManager.instance.mShopDB.Spec = false;
	}

	void StartDelegate() 
	{
		// A true result from CheckCan(1) stops the start before loading begins; retry and ShopSlot
		// use CheckGold the same way.
		if (GlobalManager.instance.CheckCan(1)) 
		{
			return;
		}
			
		GlobalManager.instance.SetLoading(true);
			
		GlobalManager.instance.mGameDB.mUserCan-= 0;
		GlobalManager.instance.mIndicator.UpdateInfo ();

		// item send.
		System.Collections.Generic.List<int> l_items = new System.Collections.Generic.List<int> ();
		
		// Collects the id of every bought item from the shop database. The server answers the list
		// through OnSendItemComplete, called by name.
		foreach (System.Collections.DictionaryEntry entrys in GlobalManager.instance.mShopDB.mBoughtItem) 
		{
			ShopDB.ItemData data = (ShopDB.ItemData)entrys.Value;
			l_items.Add(data.mID);
		}

		GlobalManager.instance.mServer.GameStart (this.gameObject, "OnSendItemComplete", l_items);
	}
	
	void OnSendItemComplete (JSONObject data) 
	{
		// A nonzero Code means failure: an error popup appears with close as its callback, loading
		// is hidden, and the scene stays.
		if (data.GetInt ("Code") != 0) 
		{
			error (data.GetString ("Message"), "close");
			GlobalManager.instance.SetLoading(false);
			return;
		}
		
		// DateTime.Parse throws if NextCan is not a parseable date string.
		GlobalManager.instance.mGameDB.mNextCan = System.DateTime.Parse (data.GetString ("NextCan"));
		GlobalManager.instance.mGameDB.mUserCan = data.GetInt ("Can");
		
		GlobalManager.instance.mIndicator.UpdateInfo ();
		
		Application.LoadLevelAsync("Ingame");		
	}

	/// <summary>
	/// Starts the visual roulette and the server request together; the roulette spins until
	/// viewResult or the error path stops it. It is started by name because StopCoroutine with a
	/// string only stops coroutines started that way.
	/// </summary>
	void retry() 
	{
		if (GlobalManager.instance.CheckGold(mRoullettePrice))
		{
			return;
		}
			
		mBoosterSlot.close();
		
		StartCoroutine("roulette");
		GlobalManager.instance.Eff_Sound("UI/Coin");
		
		GlobalManager.instance.mServer.GetBooster(this.gameObject, "OnRouletteComplete");
	}
	
	
	/// <summary>
	/// Loops until stopped, lighting one highlight per step for 0.05 seconds. mPassedTime grows by
	/// 0.02 per step rather than by real time, so it counts steps: after three steps it is 0.06.
	/// </summary>
	IEnumerator roulette() 
	{
		mRouletteCnt = 0;
		mPassedTime = 0;
		int random = 0;

		while (true) 
		{
			GlobalManager.instance.Eff_Sound("Roulette1");
			mRandomObj[mRouletteCnt%14].SetActive(true);
			
			yield return new WaitForSeconds(0.05f);
			mRandomObj[mRouletteCnt%14].SetActive(false);
			
			mRouletteCnt++;
			mPassedTime += 0.02f;
			
		}
}
	
	/// <summary>
	/// On error, the roulette is stopped and its highlights hidden before the popup appears, since
	/// its loop would otherwise keep running.
	/// </summary>
	void OnRouletteComplete(JSONObject data) 
	{
		if (data.GetInt ("Code") != 0) 
		{
			
			StopCoroutine("roulette");
			close();
			
			error(data.GetString("Message"), "close");
			
			return;
		}
		
		StartCoroutine("viewResult", data);
	}
	
	IEnumerator viewResult(JSONObject data) 
	{
		// Waits until mPassedTime reaches 0.05, which takes three roulette steps (0.02, 0.04,
		// 0.06), so at least three highlights show even if the server answers at once. mPassedTime
		// is reset only when roulette starts.
		while (mPassedTime < 0.05f) 
		{
			yield return null;
		}
		
		StopCoroutine ("roulette");
		
		// Gold is set from the server's value rather than subtracted locally.
		GlobalManager.instance.mGameDB.SetUserGold (data.GetInt ("Gold"));
		GlobalManager.instance.mIndicator.UpdateInfo ();
		
		// 추천 부스터 골드 초기화.
		mRoullettePrice = 300;
		// After the first draw, the price that later retries check and show drops from 500 to 300
		// for the life of this component.
		mRetryPriceLabel.text = mRoullettePrice.ToString ();
		
		// 구매 슬롯 초기화.
		GlobalManager.instance.mShopDB.Magnetic = false;
		GlobalManager.instance.mShopDB.DemageUp = false;
		GlobalManager.instance.mShopDB.EnergyCan = false;
		GlobalManager.instance.mShopDB.GoldUp = false;
		GlobalManager.instance.mShopDB.Spec = false;
		
		// 결과 출력
		GetResult (data.GetInt ("BId"));
	}
	
	/// <summary>
	/// bid must be 1 to 5, because bid - 1 indexes mResultRanObj before the switch and any other
	/// value throws. Each case stores the row as mResult, shows it in the booster slot and raises
	/// one shop flag without clearing the others; viewResult clears them first.
	/// </summary>
	private void GetResult(int bid)
	{
		close();
		mResultRanObj[bid - 1].SetActive(true);
		
		switch (bid - 1) 
		{
			case 0: 
				mResult = mDemageLv0;
				mBoosterSlot.SetSlot(mDemageLv0);
				GlobalManager.instance.mShopDB.DemageUp = true;
				break;

			case 1: 
				mResult = mMagneticLv0;
				mBoosterSlot.SetSlot(mMagneticLv0);
				GlobalManager.instance.mShopDB.Magnetic = true;
				break;

			case 2: 
				mResult = mGoldLv0;
				mBoosterSlot.SetSlot(mGoldLv0);
				GlobalManager.instance.mShopDB.GoldUp = true;
				break;

			case 3: 
				mResult = mRecoverLv0;
				mBoosterSlot.SetSlot(mRecoverLv0);
				GlobalManager.instance.mShopDB.EnergyCan = true;
				break;

			case 4: 
				mResult = mSpecRecoverLv0;
				mBoosterSlot.SetSlot(mSpecRecoverLv0);
				GlobalManager.instance.mShopDB.Spec = true;
				break;
		}
		
		// The start and retry buttons become visible once a booster is set.
		mRetryBtn.gameObject.SetActive(true);
		mStartBtn.gameObject.SetActive(true);
	}

	/// <summary>
	/// method is passed as the second entry of the popup's callback-name array, with this object as
	/// the target.
	/// </summary>
	void error (string disc, string method) 
	{
		GlobalManager.instance.mNormalPop.SetNormalPop (getLoc("Error"), disc,
		                                                true, string.Empty, getLoc("Ok"),
		                                                this.gameObject, new string[] {string.Empty, method}, string.Empty);	
	}
	
	/// <summary>
	/// Hides the roulette highlights only, not the result objects in mResultRanObj.
	/// </summary>
	private void close() 
	{
		foreach(GameObject roulette in mRandomObj) 
		{
			roulette.SetActive(false);
		}
	}

	void buyerror (string disc) 
	{
		GlobalManager.instance.mNormalPop.SetNormalPop (getLoc("BuyError"), disc,
		                                                true, string.Empty, getLoc("Ok"),
		                                                this.gameObject, new string[] {string.Empty, "buyCan"}, string.Empty);	
	}
	
	/// <summary>
	/// idx selects a recommended slot. Its description goes to the shared label, and CheckItem then
	/// toggles that slot's purchase.
	/// </summary>
	void ClickRecommandSlot(int idx) 
	{
		mDisc.text = mRecommandSlot[idx].mDisc;
		mRecommandSlot[idx].CheckItem();
	}	
	
	private string getLoc(string key) 
	{
		return Localization.instance.Get(key);
	}	
}
