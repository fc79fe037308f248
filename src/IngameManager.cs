/*
 * Runs the in-game layer around the main loop. Init resets the record flag and the colour blend,
 * fills the boss tables, slides the player gauge in and paints the day colours. It then starts
 * four coroutines: the super jump, the item spawn timer, the score check and the day/night cycle.
 * Pickup handlers (ManageDamage, ManageHp, ManageMagneticTime, ManageShieldTime) push a slot into
 * MyGage and give it a timer or a counter. Camera moves use iTween, whose oncomplete callbacks
 * call ready and ReadyBoss by their string names, so those method names must stay. The boss entry
 * runs EnterBoss, BossInCamera, ReadyBoss, BossStart and SetBossTime in that order, and
 * ReleaseBossTime ends the fight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IngameManager : MonoBehaviour
{
    public MainLoop mMain;

    public UISprite   mMyLifeGageSp;
    public BossGageControl mMyGageControl;
    public BossTimeControl mBossTimeControl;
    public BossGageControl mBossGageControl;
    public TopAlertControl mTopAlertControl;
    public BossManager mBossManager;
    public BossWeapon mBossWeapon;
    public SpritePingPongAlpha mBloodAlert;
    public MaxRecord   mMaxRecordPop;
    public LevelUp     mLevelUpPop;
    public Mission     mMissionPop;

    public GameObject mVsMark;
    public GameObject mBossDeadFlame;
    public GameObject mUI;
    public GameObject mSystemUI;
    public GameObject mGageUI;

    public UILabel   mGemLabel;
    public GameObject mGem;
    public GameObject mElectricShock;
    public Transform mL_EyeBallMaker;
    public Transform mR_EyeBallMaker;

    public Animation mWarning;
    public Animation mWarningBeam;
    
    public MyGage        mMyGage;
    public FriendUI      mFriendGage;

    public GameObject mSuperJump;
    public Animation  mSuperJumpAnim;
	
	public GameObject mWaveAlert;
	
	public GameObject mLastSpurt;
	public Animation  mLastSpurtAnim;
	
	public bool    IsOverRecord = false;

    public int[] mBossFloorInfo = new int[0];	// 어떤 층에 보스가 나오는가.
	public string[] mBossList   = new string[0];	// 보스들 리스트
	
	public int   mMaxRecord   = 0;

    public TimeZone mTimeZone;

    /// <summary>
    /// Shared progress value used by checkDayNight. In Day and Night it is the colour blend factor
    /// from 0 to 1. In HoldDay and HoldNight it is only a hold counter. Init resets it to 0.
    /// </summary>
    private float mLerpCnt = 0;
    /// <summary>
    /// Duration in seconds of the camera's descent in EnterCamera.
    /// </summary>
    private float mReadyTime = 1;


    public Renderer mBGBuildings;
    public Renderer mBGGradient;
    public Renderer mMoon;
    public Renderer mFloor;
    /// <summary>
    /// checkDayNight cycles these as Day, HoldDay, Night, HoldNight, then back to Day. Day is the
    /// fade toward night colours and Night the fade back. The field starts at Day because that is
    /// the enum's zero value.
    /// </summary>
    private enum TimeStatus
    {
        Day,
        Night,
        HoldDay,
        HoldNight,
    }
    private TimeStatus mTimeStatus;

    private Color32 mDayGradient = new Color32(0, 255, 255, 255);		// 하늘 (낮)
    private Color32 mNightGradient = new Color32(0, 101, 101, 255);

    private Color32 mDayBuilding = new Color32(190, 187, 180, 255);		// 건물 (낮)
    private Color32 mNightBuilding = new Color32(128, 125, 121, 255);
    
    private Color32 mDayFloor = new Color32(128, 128, 128, 255);			// 통로 (낮)
    private Color32 mNightFloor = new Color32(112, 112, 112, 255);
    
    /// <summary>
    /// Only the moon's alpha changes, from 0 by day to 128 by night, so it fades in without
    /// shifting hue.
    /// </summary>
    private Color32 mDayMoon = new Color32(128, 128, 128, 0);				// 달 (낮)
    private Color32 mNightMoon = new Color32(128, 128, 128, 128);


    /// <summary>
    /// Pool used by Eff_Prefab. Entries are never removed, only deactivated and handed out again.
    /// </summary>
    private List<GameObject> mEffPrefab = new List<GameObject>();

    private static Dictionary<string, int> fl;

    public void Init()
    {
		IsOverRecord = false;
        mLerpCnt = 0;

        // Both arrays get six entries here, replacing the empty defaults from the field
        // declarations.
        mBossFloorInfo = new int[] { 4, 4, 4, 4, 4, 5 };	// 어떤 층에 보스가 나오는가.
        mBossList      = new string[] { "★ Drill Master ★", "★ Gran Tooth ★", "★ Iron Tample ★", "★ Thunder Tank ★", "★ Dark Edge ★", "★ SkelRaptor ★" };

        // Every later camera move (EnterCamera, BossInCamera, BossStart) is relative to this Y, so
        // Init must run before any of them.
        orinCameraPosY = mMain.mPlayerCam.transform.localPosition.y;
        mMyGageControl.SetCharacter();
        // Slides the gauge to local x -279 over half a second.
        iTween.MoveTo(mMyGageControl.gameObject, iTween.Hash("x", -279, "time", 0.5f, "islocal", true));

        // Setting sharedMaterial changes every renderer that uses these materials. Resetting them
        // here makes each run start with the day colours.
        mBGBuildings.sharedMaterial.SetColor("_Color", mDayBuilding);
        mBGGradient.sharedMaterial.SetColor("_Color", mDayGradient);
        mFloor.sharedMaterial.SetColor("_Color", mDayFloor);
        mMoon.sharedMaterial.SetColor("_TintColor", mDayMoon);

        // Coroutines are started by string name, the form StopCoroutine(string) needs to stop them
        // later.
        StartCoroutine("SuperJump");
        StartCoroutine("MakeItemTimer");
		StartCoroutine("checkScore");
        StartCoroutine("checkDayNight");

        mTimeZone.SetTimeSpeed();
        mTimeZone.SetTimeZone();
    }

    /// <summary>
    /// Recomputes the score once a second. The loop ends as soon as a new record is flagged, and
    /// after that the score is not recomputed here.
    /// </summary>
    private IEnumerator checkScore()
    {
        // Game over is checked only once, before the loop starts.
        if (GameManager.IsGameOver == true) yield break;
        while (IsOverRecord == false)
        {
            yield return new WaitForSeconds(1.0f);

            // Example: 20 floors, 4 criticals, max combo 6 and max mega slash 2 give 20*5 + 4*5 +
            // 6*10 + 2*15 = 210.
            GlobalManager.instance.mGameDB.mGameScore = (GlobalManager.instance.mGameDB.mDestroyFloor * 5) + (GlobalManager.instance.mGameDB.mCritical * 5) + (GlobalManager.instance.mGameDB.mMaxCombo * 10) + (GlobalManager.instance.mGameDB.mMaxMegaSlash * 15);
			// A stored max score of -1 or lower never triggers the record alert. The alert text
			// exists only for Korean and English, so other languages get no alert, but
			// IsOverRecord is still set.
			if ((GlobalManager.instance.mGameDB.mGameScore > GlobalManager.instance.mGameDB.mMaxScore) && (IsOverRecord == false) && (GlobalManager.instance.mGameDB.mMaxScore > -1))
			{
				mMain.mIngameManager.mMyGage.SetScore();
				IsOverRecord = true;
				if (Localization.instance.currentLanguage == "Korean") mTopAlertControl.SetAlert("★ 최고기록 경신 ★");
				else if (Localization.instance.currentLanguage == "English") mTopAlertControl.SetAlert("★ New Record ★");
			}
        }
    }

    /// <summary>
    /// Ticks once a second, forever. Each fade step adds 0.01, so a fade takes about 100 seconds.
    /// Each hold step adds 0.08, so a hold ends on the 13th tick (12*0.08 = 0.96, 13*0.08 = 1.04),
    /// about 13 seconds.
    /// </summary>
    private IEnumerator checkDayNight()
    {
        if (GameManager.IsGameOver == true) yield break;
        while (true)
        {
            yield return new WaitForSeconds(1.0f);

            if (mTimeStatus == TimeStatus.HoldDay)
            {
                mLerpCnt += 0.08f;
                if (mLerpCnt >= 1)
                {
                    mLerpCnt = 0;
                    mTimeStatus = TimeStatus.Night;
                }
            }
            else if (mTimeStatus == TimeStatus.HoldNight)
            {
                mLerpCnt += 0.08f;
                if (mLerpCnt >= 1)
                {
                    mLerpCnt = 0;
                    mTimeStatus = TimeStatus.Day;
                }
            }
            else if (mTimeStatus == TimeStatus.Day)
            {
                // The colours are applied before mLerpCnt is increased, so the first step uses 0
                // (pure day colours).
                mBGBuildings.sharedMaterial.SetColor("_Color", Color32.Lerp(mDayBuilding, mNightBuilding, mLerpCnt));		// 건물 (낮)
                mBGGradient.sharedMaterial.SetColor("_Color", Color32.Lerp(mDayGradient, mNightGradient, mLerpCnt));			// 하늘 (낮)
                mFloor.sharedMaterial.SetColor("_Color", Color32.Lerp(mDayFloor, mNightFloor, mLerpCnt));					// 바닥 (낮)
                mMoon.sharedMaterial.SetColor("_TintColor", Color32.Lerp(mDayMoon, mNightMoon, mLerpCnt));					// 달 (낮)

                mLerpCnt += 0.01f;
                if (mLerpCnt >= 1)
                {
                    mLerpCnt = 0;
                    mTimeStatus = TimeStatus.HoldDay;
                }
            }
            else if (mTimeStatus == TimeStatus.Night)
            {
                mBGBuildings.sharedMaterial.SetColor("_Color", Color32.Lerp(mNightBuilding, mDayBuilding, mLerpCnt));		// 건물 (밤)
                mBGGradient.sharedMaterial.SetColor("_Color", Color32.Lerp(mNightGradient, mDayGradient, mLerpCnt));			// 하늘 (밤)
                mFloor.sharedMaterial.SetColor("_Color", Color32.Lerp(mNightFloor, mDayFloor, mLerpCnt));					// 바닥 (밤)
                mMoon.sharedMaterial.SetColor("_TintColor", Color32.Lerp(mNightMoon, mDayMoon, mLerpCnt));					// 달 (밤)

                mLerpCnt += 0.01f;
                if (mLerpCnt >= 1)
                {
                    mLerpCnt = 0;
                    mTimeStatus = TimeStatus.HoldNight;
                }
            }
        }
    }

    /// <summary>
    /// Waits 2.8 seconds, then calls ReadyGo on the character's mLWFReady.
    /// </summary>
    private IEnumerator ReadyAnim()
    {
        yield return new WaitForSeconds(2.8f);
        mMain.mCharacterControl.mLWFReady.ReadyGo();
    }

    /// <summary>
    /// Puts the camera 190 units above its original Y at z -364. After a 2-second delay it eases
    /// back down over mReadyTime and calls ready on this object. The shake starts at once and lasts
    /// 0.4 seconds.
    /// </summary>
    public void EnterCamera()
    {
        mMain.mPlayerCam.transform.localPosition = new Vector3(0, orinCameraPosY + 190, -364);

        iTween.MoveTo(mMain.mPlayerCam.gameObject,
            iTween.Hash("y", orinCameraPosY, "easetype", iTween.EaseType.easeInOutQuad, "time", mReadyTime, "islocal", true,
            "delay", 2.0f, "oncomplete", "ready", "oncompletetarget", gameObject));

        iTween.ShakePosition(mMain.mPlayerCam.gameObject, new Vector3(2.2f, 2.2f, 0), 0.4f);
    }

    /// <summary>
    /// Reached only through the iTween oncomplete message from EnterCamera. In tutorial mode it
    /// also advances the tutorial to its attack step.
    /// </summary>
    private void ready()
    {
        GameManager.IsGameReady = true;

        if (mMain.mTutoManager.IsTutorialMode == true)
        {
            mMain.mTutorial.SetAttack();
        }
    }

	private float orinCameraPosY;

	/// <summary>
	/// Runs only when the shop SuperJump flag is set, and waits for tutorial mode to end first.
	/// Jumping stays disabled from the start until the effect has played, about 3.6 seconds later.
	/// </summary>
	private IEnumerator SuperJump()
	{
		if(GlobalManager.instance.mShopDB.SuperJump == false) yield break;

        int count = 0;

        if (mMain.mTutoManager.IsTutorialMode == true)
        {
            while (mMain.mTutoManager.IsTutorialMode == true)
            {
                yield return null;
            }
        }

		if(GlobalManager.instance.mShopDB.SuperJump == true)
			mMain.IsJumpCan = false;
		
		yield return new WaitForSeconds(2.0f);
		
		if(GlobalManager.instance.mShopDB.SuperJump == true)
		{
			mMain.mPlayer.ChargingEnergy();
			
			mSuperJump.SetActive(true);
			yield return new WaitForSeconds(0.4f);
			mSuperJumpAnim.Play("SuperJumpBack");
			yield return new WaitForSeconds(0.2f);
			mSuperJump.SetActive(false);
			
			mMain.mPlayer.JustSpec();
			yield return new WaitForSeconds(1.0f);
			
			mMain.IsJumpCan = true;
			mMain.IsSpecialing = false;
			mMain.mPlayer.Eff_Spec_PowerBall();
			
			GlobalManager.instance.Eff_Sound("Spec_Ball");
			GlobalManager.instance.Eff_Sound("Action/" + GlobalManager.instance.mGameDB.mNowAvatar.ChId +"_SlashVoice4");
			
			// The building manager's wave is set to 14 and the game level raised by one, before
			// the label count-up below.
			mMain.mBuildingManager.mWave = 14;
            GameManager.mGameLevel++;
			
			// Counts the wave label from 0 to 15, one step every 0.065 seconds, so 16 steps take
			// about 1.04 seconds.
			while (count < 16)
			{
				yield return new WaitForSeconds(0.065f);
				mMyGage.mWaveLabel.text = count.ToString();
                count++;
			}
			
			mMyGage.RemoveItem("SuperJump");
			
			if(Localization.instance.currentLanguage == "English")
				mTopAlertControl.SetAlert("Wave 15");
			else if(Localization.instance.currentLanguage == "Korean")
				mTopAlertControl.SetAlert("웨이브 15");

			// Clearing the flag uses up the purchase, so the next run skips this unless the flag
			// is set again.
			GlobalManager.instance.mShopDB.SuperJump = false;
		}
	}
	
	/// <summary>
	/// Hides the player and friend gauges and plays the boss sound. When the player is in the air,
	/// the camera rise is not started here.
	/// </summary>
	public void EnterBoss()
    {
        mGageUI.gameObject.SetActive(false);
		mFriendGage.gameObject.SetActive(false);
		
        mMain.Eff_Sound("Boss_In");
        if (mMain.mPlayer.mAir == false)
        {
            BossInCamera();
        }
    }

    /// <summary>
    /// Raises the camera 190 units over 2.5 seconds, then calls ReadyBoss by name.
    /// </summary>
    public void BossInCamera()
    {
        iTween.MoveTo(mMain.mPlayerCam.gameObject,
                iTween.Hash("y", orinCameraPosY + 190, "easetype", iTween.EaseType.easeInOutQuad, "time", 2.5f, "islocal", true,
                "oncomplete", "ReadyBoss", "oncompletetarget", gameObject));
    }

    private void ReadyBoss()
    {
		iTween.ShakePosition(mMain.mPlayerCam.gameObject, new Vector3(2.2f, 2.2f, 0), 1.2f);
		StartCoroutine(BossStart());
    }

	/// <summary>
	/// After 1.8 seconds it switches the building manager to Fight, spawns the boss, hides the time
	/// control and brings the camera down over 0.5 seconds. After a further 0.75 seconds it copies
	/// the boss weight into the building manager.
	/// </summary>
	private IEnumerator BossStart()
    {
		yield return new WaitForSeconds(1.8f);
        mMain.mBuildingManager.mBossStatus = BuildingManager.BossStatus.Fight;
        SetBossTime();
        mBossTimeControl.gameObject.SetActive(false);
		
        iTween.MoveTo(mMain.mPlayerCam.gameObject,
                iTween.Hash("y", orinCameraPosY, "easetype", iTween.EaseType.easeInOutCubic, "time", 0.5f, "islocal", true));
		
		yield return new WaitForSeconds(0.75f);
		mMain.mBuildingManager.mWeight = mBossManager.GetWeight();
	}

    public void SetBossTime()
    {
        mBossManager.SetBoss();
        mVsMark.SetActive(true);
    }
	
    /// <summary>
    /// Time bonus is 30 minus (level - 1), with a floor of 5. Level 1 gives 30, level 10 gives 21,
    /// and level 27 gives 4, raised to 5. The level rises afterwards, so each later boss yields one
    /// second less until the floor.
    /// </summary>
    public void ReleaseBossTime()
    {
        int addTime = 30 - (GameManager.mGameLevel - 1);
        if (addTime < 5)
            addTime = 5;

        mTimeZone.SetAddTime(addTime, 0, true);
       
        mFriendGage.gameObject.SetActive(true);
        mBossManager.mBossGage.mBossSpot.gameObject.SetActive(false);
        mMain.mRuleManager.ClearAlert();
        
        GameManager.mGameLevel++;
    }

    /// <summary>
    /// Spawns the gem at world x 0, at the given transform's height.
    /// </summary>
    public void Gem(Transform pos)
    {
        GameObject gem = mMain.Eff_Prefab("Item/Item_img_Gem", mMain.mGemPoint, false, "Gem");
        gem.transform.position = new Vector3(0, pos.position.y, 0);
        gem.GetComponent<GemControl>().MakeGem(mMain);
        gem.name = "Gem";
    }

    /// <summary>
    /// Damage, Hp, Magnetic and Shield all spawn at world (0, 320, 0). ItemControl.MakeGem then
    /// reparents the item to mGemPoint, picks a random local x from -27 to 27, and lets it rise and
    /// fall until it drops below y -20 and deactivates.
    /// </summary>
    public void Damage()
    {
        GameObject dam = mMain.Eff_Prefab("Item/Item_img_Damage", mMain.mGemPoint, false, "Damage");
        dam.transform.position = new Vector3(0, 320, 0);
        dam.GetComponent<ItemControl>().MakeGem(mMain);
        dam.name = "Damage";
    }

    /// <summary>
    /// The +50 bonus is added to mDamageSave only when no bonus is active, so repeat pickups don't
    /// stack but do restart the timer. Example: a saved damage of 100 becomes 150.
    /// </summary>
    public void ManageDamage()
    {
        if (GameManager.IsDamageUp == false)
        {
            mMain.mPlayer.mDamage = mMain.mPlayer.mDamageSave + 50;
        }
        
        mMain.mCharacterControl.mBerserk.gameObject.SetActive(true);
		
		// Stops any earlier end timer so only the newest pickup's timer restores the damage.
		StopCoroutine("delayStopDamageUp");
        GameManager.IsDamageUp = true;	// 지금이 힘이 증가하는 가 여부
		ItemSlot slot = mMyGage.PushItem("Damage");
		
		// The shop upgrade lengthens the effect from 15 to 20 seconds. The slot's countdown is
		// given the same value.
		if(GlobalManager.instance.mShopDB.DemageUp == true)
		{
			StartCoroutine("delayStopDamageUp", 20);
			slot.SetTimer(mMyGage, 20);
		}
		else
		{
			StartCoroutine("delayStopDamageUp", 15);
			slot.SetTimer(mMyGage, 15);
		}
        mMain.mCharacterControl.mGetItem_Eff.SetActive(true);
        mMain.mCharacterControl.GetItem();
		
		GlobalManager.instance.Eff_Sound("UI/GetItem");
    }

    /// <summary>
    /// Restores the saved damage, hides the berserk effect and clears the global flag.
    /// </summary>
    private IEnumerator delayStopDamageUp(float time)
    {
        yield return new WaitForSeconds(time);
        
		mMain.mCharacterControl.mBerserk.gameObject.SetActive(false);
        mMain.mPlayer.mDamage = mMain.mPlayer.mDamageSave;
        GameManager.IsDamageUp = false;
    }

    public void Hp()
    {
        GameObject hp = mMain.Eff_Prefab("Item/Item_img_Hp", mMain.mGemPoint, false, "Hp");
        hp.transform.position = new Vector3(0, 320, 0);
        hp.GetComponent<ItemControl>().MakeGem(mMain);
        hp.name = "Hp";
    }

    /// <summary>
    /// Passes 20 to mTimeZone.SetAddTime with the EnergyCan upgrade and 10 without it.
    /// </summary>
    public void ManageHp()
    {
		if(GlobalManager.instance.mShopDB.EnergyCan == true)
			mTimeZone.SetAddTime(20, 0, true);
		else
        	mTimeZone.SetAddTime(10, 0, true);
       
		mMain.mCharacterControl.mGetItem_Eff.SetActive(true);
        mMain.mCharacterControl.GetItem();
		
		GlobalManager.instance.Eff_Sound("UI/GetItem");
    }

    public void Magnetic()
    {
        GameObject magnetic = mMain.Eff_Prefab("Item/Item_img_Magnetic", mMain.mGemPoint, false, "Magnetic");
        magnetic.transform.position = new Vector3(0, 320, 0);
        magnetic.GetComponent<ItemControl>().MakeGem(mMain);
        magnetic.name = "Magnetic";
    }

    /// <summary>
    /// Same pattern as ManageDamage: the earlier end timer is stopped and restarted for 20 or 15
    /// seconds, depending on the shop upgrade.
    /// </summary>
    public void ManageMagneticTime()
    {
        mMain.mCharacterControl.mMagnetic.SetActive(true);

        StopCoroutine("delayStopItem");
		ItemSlot slot = mMyGage.PushItem("Magnetic");
		
		if(GlobalManager.instance.mShopDB.Magnetic == true)
		{
        	StartCoroutine("delayStopItem", 20);
			slot.SetTimer(mMyGage, 20);
		}
		else
		{
			StartCoroutine("delayStopItem", 15);
			slot.SetTimer(mMyGage, 15);
		}
        mMain.mCharacterControl.mGetItem_Eff.SetActive(true);
        mMain.mCharacterControl.GetItem();
		
		GlobalManager.instance.Eff_Sound("UI/GetItem");
    }

    /// <summary>
    /// Clears GameManager.IsMagnetic and hides the magnet effect.
    /// </summary>
    private IEnumerator delayStopItem(float time)
    {
        yield return new WaitForSeconds(time);
        GameManager.IsMagnetic = false;
        mMain.mCharacterControl.mMagnetic.SetActive(false);
    }
    

    public void Shield()
    {
        GameObject shield = mMain.Eff_Prefab("Item/Item_img_Shield", mMain.mGemPoint, false, "Shield");
        shield.transform.position = new Vector3(0, 320, 0);
        shield.GetComponent<ItemControl>().MakeGem(mMain);
        shield.name = "Shield";
    }

    /// <summary>
    /// The shield counts hits instead of seconds: 2 with the shop upgrade, otherwise 1.
    /// ItemSlot.DecreaseCounter clears IsShield when the count reaches 0.
    /// </summary>
    public void ManageShieldTime()
    {
		ItemSlot slot = mMyGage.PushItem("Shield");
		
		if(GlobalManager.instance.mShopDB.Shield == true)
			slot.SetCounter(mMyGage, 2);
		else
			slot.SetCounter(mMyGage, 1);
		
        GameManager.IsShield = true;
        mMain.mCharacterControl.mShield.SetActive(true);
        mMain.mCharacterControl.mGetItem_Eff.SetActive(true);
        mMain.mCharacterControl.GetItem();
		
		GlobalManager.instance.Eff_Sound("UI/GetItem");
    }


	// 아이템 나오는 타이머
    private IEnumerator MakeItemTimer()
    {
        // Spawns one random item every 10 seconds for as long as this object's coroutines run,
        // with no game-over check.
        while(true)
        {
            yield return new WaitForSeconds(10.0f);
            MakeRandomItem();
        }
    }

    public void Bonus(string label, Vector3 pos)
    {
        GameObject point = Eff_Prefab("Effect/BonusPoint", mMain.mEnemyPoint);
        point.transform.position = pos;
        point.SetActive(true);
        BonusPoint bp = point.GetComponent<BonusPoint>();
        bp.SetBonus(label);
    }


    /// <summary>
    /// Reuses the first inactive object in the pool, without checking its name, and loads a new
    /// prefab only when none is inactive. Only Bonus calls it in this class, so every entry here is
    /// a BonusPoint.
    /// </summary>
    public GameObject Eff_Prefab(string name, Transform parent)
    {
        GameObject creator = null;
        foreach (GameObject go in mEffPrefab)
        {
            if (go.activeSelf == false)
            {
                creator = go;
                break;
            }
        }

        if (creator == null)
        {
            creator = mMain.loadPrefab(name);
            mEffPrefab.Add(creator);
        }
        creator.transform.parent = parent;
        creator.SetActive(true);
        return creator;
    }
    
    public void UpdateFrame()
    {
    }

    void MakeRandomItem()
    {
        // Cases 0 to 3 each map to one spawner. Any other value spawns nothing.
        int randomItem = MTRandom.Range(0, 4);
        switch (randomItem)
        {
            case 0:
					Magnetic();
					break;
            case 1:  
					Hp();
					break;
            case 2:
					Damage();
					break;
            case 3:
					Shield();
					break;
        }
    }

    /// <summary>
    /// Waits the given number of seconds, then deactivates the object.
    /// </summary>
    private IEnumerator delayDeactivate(float time, GameObject obj)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(false);
    }
}
