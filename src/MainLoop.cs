/*
 * Runs one in-game session as a Unity component. Start picks the avatar, builds the Player and
 * BuildingManager from this component, derives gauge rates from the player and picks the tutorial
 * step from PlayerPrefs. UI button callbacks and a swipe check turn input into a lane target
 * (mTargetXPos, via getMovePos) and calls into Player. Update advances either normal play (state
 * 0) or the slowed special wind-up (state 1), then eases the character and background toward the
 * lane. The block, special and fiber gauges live in sprite fillAmounts. Game over either revives
 * once with the last spurt or scores the run, sends it to the server and opens the result popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using LitJson;

public class MainLoop : MonoBehaviour {
	/// <summary>
	/// Overwritten in Start with mCooltime * 0.0001. BlockCoolTimeControl adds it times deltaTime *
	/// 100, so the gauge gains this value times 100 per second: 0.007 gives 0.7 per second.
	/// </summary>
	private float mCoolTimeChargeAmount = 0.007f;
	/// <summary>
	/// Step added to the running drain in BlockCoolTimeReduce, so each call drains more than the
	/// last: after 10 calls the drain totals 0.0003 * 55 = 0.0165.
	/// </summary>
	private float mCoolTimeReduceAmount = 0.0003f;
	/// <summary>
	/// Overwritten in Start with mCooltime * 0.00002, then times 1.2 with the Spec shop item. With
	/// mCooltime 50 this is 0.001, or 0.1 per second, so an empty gauge fills in about 10 s.
	/// </summary>
	private float mSpecialChargeAmount = 0.0005f;
	/// <summary>
	/// Rate from Start, restored whenever a ground charge in special ends.
	/// </summary>
	private float mSpecialChargeSave;
	public float mFiberChargeAmount = 0.001f;
	private UnityEngine.Random mRandom = new UnityEngine.Random();

	/// <summary>
	/// 0 is normal play and 1 is the special wind-up. special sets it to 1, and Update or JustShot
	/// sets it back to 0.
	/// </summary>
	public int mGameState;
	
	/// <summary>
	/// Enum values are 0, 1 and 2; getMovePos subtracts 1 to get the lanes -1, 0 and 1.
	/// </summary>
	public enum Pos{Left, Center, Right};
	public Pos mPos = Pos.Center;
	private Pos mPrevPos = Pos.Center;

	/// <summary>
	/// Slash direction reused by MiddletAttack and attack; the move handlers and attack update it.
	/// </summary>
	private CharacterControl.Status mPrevSlashStatus = CharacterControl.Status.R_Slash;

	public Camera mPlayerCam;

	public Player mPlayer;
	public BuildingManager mBuildingManager;
	public CharacterControl[] mCharacterSet;
	public CharacterControl mCharacterControl;
	public PoolObject mPoolObject;
	public RuleManager mRuleManager;
	public IngameManager mIngameManager;
	public LifeControl mLifeControl;

	public TutorialManager mTutoManager;
	public Tutorial mTutorial;
	public TutoPop mTutoPop;
	
	public List<CoinControl> mCoinList = new List<CoinControl>();

	public int mCameraX;
	public int mCameraY;

	public bool IsJumpCan = true;

	[HideInInspector]
	public bool mPrevAttackDown;
	[HideInInspector]
	public bool mNowAttackDown;

	[HideInInspector]
	public bool mPrevJumpDown;
	[HideInInspector]
	public bool mNowJumpDown;

	[HideInInspector]
	public bool mPrevGuardDown;
	[HideInInspector]
	public bool mNowGuardDown;

	public UIButtonMessage mAttackButton;
	public UIButtonMessage mL_AttackButton;
	public UIButtonMessage mR_AttackButton;
	public UIButtonMessage mBlockButton;
	public UIButtonMessage mJumpButton;
	public UIButtonMessage mSpecialButton;

	public UISprite mBlockCTSprite;
	/// <summary>
	/// Value the block sprite follows. It can dip below 0 or pass 1 between calls, because the
	/// sprite copies it before it changes.
	/// </summary>
	float mBlockCoolTime;

	public UISprite mSpecialCTSprite;
	float mSpecialCoolTime;

	public GameObject mSpecEnableParticle;

	/// <summary>
	/// Fractional frame index of the special wind-up; it is reset to 0 when the special fires.
	/// </summary>
	float mSpecFrame;

	public UISprite mFiberCTSprite;

	public Animation mBossAnim;

	public FadeOut mSlashLineAnim;

	public LWF_FiberTime mLWFFiberTime;

	public Transform mHitPoint;

	public UILabel mComboLabel;

	public Animation mComboAnim;

	public UILabel mWaveLabel;

	public UILabel mScoreLabel;

	public Transform mBossPoint;

	public GameDB mGameDB;

	public ResultPop mResultPop;
	public MaxRecordPop mMaxRecordPop;
	public MissionCompletePop mMissionPop;

	public Animation mGameOver;

	public Transform mBuildShadow;

	public Transform mSoundPoint;
	public Transform mEffectPoint;
	public Transform mGemPoint;
	public Transform mGemGUIPoint;

	public Transform mEnemyPoint;

	public IngameOption mOption;

	private float mScreenHalf;

	public Transform mBgBuildings;

	public Transform mBgShadowBuildings;

	public enum FiberStatus {None, Ready, Hold, Fiber};
	/// <summary>
	/// ChargingFiber adds charge only while this is None.
	/// </summary>
	public FiberStatus mFiberStatus;

	/// <summary>
	/// Lane as -1, 0 or 1. Update scales it by 25 for the character and by -1.2 and -2.8 for the
	/// two background layers.
	/// </summary>
	float mTargetXPos;

	bool mTimeWarningSound;

	public bool IsMove;

	/// <summary>
	/// True while a swipe has started and has not yet acted or been released.
	/// </summary>
	bool isBtnDown;

	Vector2 mMousePos;

	public bool IsAttackPress;

	public GameObject mAlphabet_B;
	public GameObject mAlphabet_J;

	/// <summary>
	/// While true, CheckPlayer skips the block gauge recharge.
	/// </summary>
	bool isBlockPress;

	public bool IsJumpPress;

	Vector2 mMouseXPos;

	/// <summary>
	/// Charge effect and sound from the last ground charge; the next special call destroys them.
	/// </summary>
	private GameObject mSpecialEnergy;

	private GameObject mEnergyUpSound;

	/// <summary>
	/// Set when the special fires. It is cleared when a power ball ends, or by SafeStopSpec after 2
	/// s.
	/// </summary>
	public bool IsSpecialing;

	/// <summary>
	/// The order matters: mGameDB must exist before the avatar is picked, the avatar is swapped in
	/// before Player and BuildingManager are built from this component, and the rates need
	/// mPlayer.mCooltime.
	/// </summary>
	void Start(){	
		initialize();
		GameManager.Initialize();

		if(GlobalManager.instance != null){
			GlobalManager.instance.SetLoading(false);
		}

		GlobalManager.instance.mIndicator.close();

		if(GlobalManager.instance != null){
			mGameDB = GlobalManager.instance.mGameDB;
		}

		if(mGameDB == null){
			mGameDB = new GameDB();
		}

		mGameDB.Initialize();

		mIngameManager.mFriendGage.SetFriend();

		mCharacterControl.gameObject.SetActive(false);
		// ChId counts from 1, so ChId 1 picks mCharacterSet[0]; a ChId outside 1..Length throws.
		mCharacterControl = mCharacterSet[mGameDB.mNowAvatar.ChId-1];
		mCharacterControl.gameObject.SetActive(true);


		mCharacterControl.SetObject(this);
		
		mIngameManager.mMyGage.SetItem();
		
		mPlayer = new Player(this);

		mBuildingManager = new BuildingManager(this);

		mCoolTimeChargeAmount = mPlayer.mCooltime * 0.0001f;
		mSpecialChargeAmount = mPlayer.mCooltime * 0.00002f;

		if(GlobalManager.instance.mShopDB.Spec){
			mSpecialChargeAmount *= 1.2f;
		}
		mSpecialChargeSave = mSpecialChargeAmount;

		mTutoManager = new TutorialManager();

		// GetString returns an empty string for a missing key. "Spec" means no tutorial. Empty
		// means the full tutorial from Attack. "Block" resumes at SpecReady with all three
		// buttons, but only if the player has a special. Any other value leaves both fields as
		// they were.
		string isTutorialMode = PlayerPrefs.GetString("TUTO");

		if(isTutorialMode == "Spec"){
			mTutoManager.IsTutorialMode = false;
			mTutorial.mStatus = Tutorial.Status.None;
		}else if(string.IsNullOrEmpty(isTutorialMode)){
			mTutoManager.IsTutorialMode = true;
			mTutorial.mStatus = Tutorial.Status.Attack;
		}else if(isTutorialMode == "Block"){
			if(mPlayer.mSpecial == 0){
				mTutoManager.IsTutorialMode = false;
				mTutorial.mStatus = Tutorial.Status.None;
			}else{
				mTutoManager.IsTutorialMode = true;
				mTutorial.mStatus = Tutorial.Status.SpecReady;
				mTutorial.mAttackBtn.gameObject.SetActive(true);
		    mTutorial.mJumpBtn.gameObject.SetActive(true);
		    mTutorial.mBlockBtn.gameObject.SetActive(true);
			}
		}
		
		mTutoManager.Initialize(this, mTutoPop);

		// Outside the tutorial all three buttons show, and the special button only when mSpecial
		// is nonzero.
		if(!mTutoManager.IsTutorialMode){
			mTutorial.mAttackBtn.gameObject.SetActive(true);
	    mTutorial.mJumpBtn.gameObject.SetActive(true);
	    mTutorial.mBlockBtn.gameObject.SetActive(true);
			if(mPlayer.mSpecial == 0){
				mSpecialButton.gameObject.SetActive(false);
			}else{
				mSpecialButton.gameObject.SetActive(true);
			}
		}

		// Camera is taken from the chosen avatar, so it must follow the swap above.
		mPlayerCam = mCharacterControl.mPlayerCam;
		
		mIngameManager.Init();

		mIngameManager.EnterCamera();
	}

	/// <summary>
	/// Time.timeScale is global, and this component sets it to 0, 0.5 and 1, so it is reset here.
	/// Screen.width / 2 is integer division, so a width of 1125 gives 562.
	/// </summary>
	void initialize(){
		Time.timeScale = 1.0f;
		mScreenHalf = Screen.width / 2;
		mFiberStatus = FiberStatus.None;
	}

	/// <summary>
	/// Opens input: most handlers return early until IsGameReady is true. In tutorial mode it also
	/// starts step A.
	/// </summary>
	void ready(){
		GameManager.IsGameReady = true;
		if(mTutoManager.IsTutorialMode)
			mTutoManager.SetTuto(TutorialManager.TutoStep.A);
	}

	public void FiberAniEnd(){		

	}

	/// <summary>
	/// Ignored before the game is ready and in boss phases other than None, Fight and Shoot. Smoke
	/// plays only when the lane actually changes: ground smoke on foot, and air smoke otherwise.
	/// </summary>
	public void LeftAttack(bool isdown){
		if(!GameManager.IsGameReady) return;
		if(IsReturn()) return;
		if(isdown){
			if(mPos != Pos.Left){
				if(!mPlayer.mAir){
					mCharacterControl.mL_SlideSmoke.gameObject.SetActive(true);
					mCharacterControl.mL_SlideSmoke.PlayAnim(0);
				}else{
					// mTargetXPos still holds the lane being left, so the air smoke appears where
					// the move starts. The right-hand handlers use a negative y scale to mirror
					// it.
					mCharacterControl.mSlideSmokeAir.transform.localPosition = new Vector3(mTargetXPos*25,15.3f,0);
					mCharacterControl.mSlideSmokeAir.transform.localScale = new Vector3(1.176471f,1.176471f,1);
					mCharacterControl.mSlideSmokeAir.gameObject.SetActive(true);
					mCharacterControl.mSlideSmokeAir.PlayAnim(0);
				}
			}
			mTargetXPos = getMovePos(mCharacterControl.mSpriteSpot.transform.localPosition.x, "left");
			mPlayer.AttackDelegate(CharacterControl.Status.L_Slash);
			mPrevSlashStatus = CharacterControl.Status.R_Slash;
		}
	}

	/// <summary>
	/// Its boss check allows only None and Fight, unlike IsReturn. It sends the target to the
	/// centre lane, but only the target changes; mPos keeps its value.
	/// </summary>
	public void MiddletAttack(bool isdown){
		if(!GameManager.IsGameReady) return;
		if(mBuildingManager.mBossStatus != BuildingManager.BossStatus.None &&
			mBuildingManager.mBossStatus != BuildingManager.BossStatus.Fight) return;
		if(isdown){
			mTargetXPos = 0;
			mPlayer.AttackDelegate(mPrevSlashStatus);
		}
	}

	public void RighttAttack(bool isdown){
		if(!GameManager.IsGameReady) return;
		if(IsReturn()) return;
		if(isdown){
			if(mPos != Pos.Right){
				if(!mPlayer.mAir){
					mCharacterControl.mR_SlideSmoke.gameObject.SetActive(true);
					mCharacterControl.mR_SlideSmoke.PlayAnim(0);
				}else{
					mCharacterControl.mSlideSmokeAir.transform.localPosition = new Vector3(mTargetXPos*25,15.3f,0);
					mCharacterControl.mSlideSmokeAir.transform.localScale = new Vector3(1.176471f,-1.176471f,1);
					mCharacterControl.mSlideSmokeAir.gameObject.SetActive(true);
					mCharacterControl.mSlideSmokeAir.PlayAnim(0);
				}
			}
			mTargetXPos = getMovePos(mCharacterControl.mSpriteSpot.transform.localPosition.x, "right");
			mPlayer.AttackDelegate(CharacterControl.Status.R_Slash);
			mPrevSlashStatus = CharacterControl.Status.R_Slash;
		}
	}

	/// <summary>
	/// Unlike LeftAttack, this has no boss phase check. On a real lane change it records mPrevPos,
	/// so Update can detect arrival and clear IsMove.
	/// </summary>
	public void LeftMove(bool isdown){
		if(!GameManager.IsGameReady) return;
		if(isdown){
			if(mPos != Pos.Left){
				if(!mPlayer.mAir){
					mCharacterControl.mL_SlideSmoke.gameObject.SetActive(true);
					mCharacterControl.mL_SlideSmoke.PlayAnim(0);
				}else{
					mCharacterControl.mSlideSmokeAir.transform.localPosition = new Vector3(mTargetXPos*25,15.3f,0);
					mCharacterControl.mSlideSmokeAir.transform.localScale = new Vector3(1.176471f,1.176471f,1);
					mCharacterControl.mSlideSmokeAir.gameObject.SetActive(true);
					mCharacterControl.mSlideSmokeAir.PlayAnim(0);
				}
				IsMove = true;

				mPrevPos = mPos;
				mCharacterControl.PlayAnim(CharacterControl.Status.L_Move, 0);
				GlobalManager.instance.Eff_Sound("Move");
			}

			mTargetXPos = getMovePos(mCharacterControl.mSpriteSpot.transform.localPosition.x, "left");
			// A later middle attack then slashes left.
			mPrevSlashStatus = CharacterControl.Status.L_Slash;
		}
	}

	public void RightMove(bool isdown){
		if(!GameManager.IsGameReady) return;
		if(isdown){
			if(mPos != Pos.Right){
				if(!mPlayer.mAir){
					mCharacterControl.mR_SlideSmoke.gameObject.SetActive(true);
					mCharacterControl.mR_SlideSmoke.PlayAnim(0);
				}else{
					mCharacterControl.mSlideSmokeAir.transform.localPosition = new Vector3(mTargetXPos*25,15.3f,0);
					mCharacterControl.mSlideSmokeAir.transform.localScale = new Vector3(1.176471f,-1.176471f,1);
					mCharacterControl.mSlideSmokeAir.gameObject.SetActive(true);
					mCharacterControl.mSlideSmokeAir.PlayAnim(0);
				}
				IsMove = true;

				mPrevPos = mPos;
				mCharacterControl.PlayAnim(CharacterControl.Status.R_Move, 0);
				GlobalManager.instance.Eff_Sound("Move");
			}
			mTargetXPos = getMovePos(mCharacterControl.mSpriteSpot.transform.localPosition.x, "right");
			mPrevSlashStatus = CharacterControl.Status.R_Slash;
		}
	}
	/// <summary>
	/// A drag counts once its length from the press point is 50 to 200 pixels. The unit direction
	/// picks the action: y &gt;= 0.2 with |x| &lt;= 0.7 jumps, and |x| &gt;= 0.65 moves. A drag
	/// toward (0.69, 0.72) does both a jump and a right move. Horizontal swipes set the lane
	/// without the move animation or IsMove.
	/// </summary>
	private void checkSweapInput(){
		if (Input.GetMouseButtonDown (0)) {
			if(!isBtnDown){
				mMousePos = Input.mousePosition;
				isBtnDown = true;
			}
		}

		if(isBtnDown){
			Vector2 buf = new Vector2 (Input.mousePosition.x, Input.mousePosition.y) - mMousePos;
			float dist = buf.magnitude;
			if (dist >= 50 && dist <= 200) {
				Vector2 buf2 = buf / dist;
				if (buf2.y >= 0.2f && buf2.x <= 0.7f && buf2.x >= -0.7f) {
					jump(true);
					IsJumpPress = false;
				}
				if (buf2.x <= -0.65f && buf2.x >= -1.0f) {
		 			mTargetXPos = getMovePos(mCharacterControl.mSpriteSpot.transform.localPosition.x, "left");

		 		}
				if (buf2.x >= 0.65f && buf2.x <= 1) {
		 			mTargetXPos = getMovePos(mCharacterControl.mSpriteSpot.transform.localPosition.x, "right");
		 		}
				// One action per press. A drag that jumps past 200 pixels in one frame does
				// nothing and waits for release.
				isBtnDown = false;
			}
		}
		if(Input.GetMouseButtonUp (0)){
			if(isBtnDown){
				isBtnDown = false;
			}
		}
	}

	/// <summary>
	/// Steps mPos one lane and returns the new lane. From Center (1) to the left: mPos becomes Left
	/// (0) and target is -1. From Left: mPos becomes -1 and target -2, which is clamped to -1 with
	/// mPos reset to Left. Right mirrors this. Any other type returns pos unchanged.
	/// </summary>
	float getMovePos(float pos, string type){
		float min = 0;
		float target = 0;
		if(type == "left"){
			min = -1;
			mPos = (Pos)((int)mPos - 1);
			target = (int)mPos-1;
			if(target <= min){
				target = min;
				mPos = Pos.Left;
			}
			pos = target;
		}else if(type == "right"){
			min = 1;
			mPos = (Pos)((int)mPos + 1);
			target = (int)mPos-1;
			if(target >= min){
				target = min;
				mPos = Pos.Right;
			}
			pos = target;
		}		
		return pos;
	}

	/// <summary>
	/// From Center it slashes right and from Right it slashes left. From Left it keeps the last
	/// direction.
	/// </summary>
	public void attack(bool isdown){
		if(IsReturn()) return;
		if(isdown){
			if(mPos == Pos.Center){
					mPrevSlashStatus = CharacterControl.Status.R_Slash;
			}else if(mPos == Pos.Right){
					mPrevSlashStatus = CharacterControl.Status.L_Slash;
			}
			mPlayer.AttackDelegate(mPrevSlashStatus);
			if(mTutorial.mStatus == Tutorial.Status.Attack){
				mTutorial.ReleaseAttack();
			}
		}
	}

	/// <summary>
	/// Compares how high the player reaches with the last building. With mY 100, head offset 20 and
	/// building at 110, dist is 10 and the button blocks. With the building at 130, dist is -10:
	/// any held block is released and the button jumps.
	/// </summary>
	public void ControlBranch(bool isdown){
		float dist = mPlayer.mY + mPlayer.mCharacterHeadToEndY - mBuildingManager.mLastBuildingY;
		if(dist >= 0){
			block(isdown);
		}else{
			if(isBlockPress){
				isBlockPress = false;
				mPlayer.BlockUpDelegate();
			}
			jump(isdown);
		}
	}

	public void block(bool isdown){
		if(IsReturn()) return;
		// Blocking needs more than 10% of the gauge; a release always goes through. Each press
		// costs 0.03 up front, and the gauge keeps draining through BlockCoolTimeReduce.
		if(isdown && mBlockCTSprite.fillAmount <= 0.1f) return;
		// Also set on release, which lets the gauge recharge again in CheckPlayer.
		isBlockPress = isdown;
		if(isdown){
			mBlockCoolTime -= 0.03f;
			if(mTutorial.mStatus == Tutorial.Status.Block){
				mTutorial.ReleaseBlock();
			}
			mPlayer.BlockDownDelegate();
		}else{
			mPlayer.BlockUpDelegate();
		}
	}

	/// <summary>
	/// A release only clears IsJumpPress; only a press calls JumpDelegate.
	/// </summary>
	public void jump(bool isdown){
		if(!GameManager.IsGameReady) return;
		if(!IsJumpCan) return;

		if(IsReturn()){
			IsJumpPress = false;
			return;
		}
		IsJumpPress = isdown;
		if(isdown){
			mMouseXPos = Input.mousePosition;
			if(mTutorial.mStatus == Tutorial.Status.Jump){
				mTutorial.ReleaseJump();
			}
			mPlayer.JumpDelegate();
		}
	}

	public void special(bool isdown){
		if(!GameManager.IsGameReady) return;
		if(IsReturn()) return;
		if(mSpecialEnergy != null)
			Destroy(mSpecialEnergy);

		if(mEnergyUpSound != null)
			Destroy(mEnergyUpSound);
		mCharacterControl.mSpec_Circle.gameObject.SetActive(false);
		mCharacterControl.mSpec_Energy.gameObject.SetActive(false);
		// While the gauge is not full, holding the button on the ground charges the special
		// faster, at 0.002 instead of the rate set in Start, until release. Both the stored value
		// and the sprite fill must reach 1 before the special can fire. The previous charge effects are destroyed
		// at the start of every call, so they never stack.
		if(mSpecialCoolTime < 1 || mSpecialCTSprite.fillAmount < 1){
			if(isdown){
				if(!mPlayer.mAir){

					mSpecialChargeAmount = 0.002f;
					mPlayer.ChargingEnergy();
					mEnergyUpSound = loadPrefab("Sounds/EnergyUp");
					GlobalManager.instance.Eff_Sound("Action/" + mGameDB.mNowAvatar.ChId + "_EnergyUpVoice0");
					mSpecialEnergy = loadPrefab("Effect/Energy");
					mSpecialEnergy.transform.parent = mCharacterControl.transform;
					mSpecialEnergy.transform.localPosition = new Vector3(0,0,-6);
					mCharacterControl.mSpec_Circle.gameObject.SetActive(true);
					mCharacterControl.mSpec_Energy.gameObject.SetActive(true);
					mCharacterControl.SetAnim(CharacterControl.Status.SpecialReady);					
				}else{
					mSpecialChargeAmount = mSpecialChargeSave;
					if(!mPlayer.mAir)
						mCharacterControl.SetIdle(CharacterControl.Status.Idle);
				}				
			}else{
				mSpecialChargeAmount = mSpecialChargeSave;
				if(!mPlayer.mAir)
					mCharacterControl.SetIdle(CharacterControl.Status.Idle);
			}			
		}else{
			// Fire branch: both gauge values are full. Only a press fires; a release just returns
			// to idle on the ground.
			if(!mPlayer.mAir)
				mCharacterControl.SetIdle(CharacterControl.Status.Idle);
			if(!isdown) return;
			if(mTutorial.mStatus == Tutorial.Status.Spec){
				mTutorial.ReleaseSpec();
			}
			mSpecEnableParticle.SetActive(false);
			
			isSpecCamBack = false;
			IsSpecialing = true;
			mCharacterControl.mEnergy_lightening.gameObject.SetActive(false);
			mCharacterControl.mSpecBackGround.gameObject.SetActive(true);
			mSpecialCTSprite.fillAmount = 0;
			mSpecialCoolTime = 0;
			mGameState = 1;
			// Half speed for the wind-up, which Update plays in state 1 until frame 33 and then
			// restores to 1.
			Time.timeScale = 0.5f;
			mPowerDelayTime = Time.time;
			mCharacterControl.mSpec_Ready.gameObject.SetActive(true);

			// WaitForSeconds counts scaled time, so at timeScale 0.5 the 2 s wait lasts longer in
			// real time.
			StartCoroutine("SafeStopSpec");
		}
	}

	/// <summary>
	/// Fallback that clears IsSpecialing and restores damage 2 s after firing, even if no power
	/// ball ended.
	/// </summary>
	private IEnumerator SafeStopSpec(){
		yield return new WaitForSeconds(2.0f);
		IsSpecialing = false;
		mPlayer.mDamage = mPlayer.mDamageSave;
	}

	/// <summary>
	/// Ends the special from outside: leaves state 1 and empties the special gauge.
	/// </summary>
	public void JustShot(){
		mCharacterControl.mSpecBackGround.gameObject.SetActive(false);
		mGameState = 0;
		mSpecialCTSprite.fillAmount = 0;
		mSpecialCoolTime = 0;
	}

	/// <summary>
	/// True during boss phases that block input, meaning any phase other than None, Fight and
	/// Shoot.
	/// </summary>
	private bool IsReturn(){
		if(mBuildingManager.mBossStatus != BuildingManager.BossStatus.None &&
			mBuildingManager.mBossStatus != BuildingManager.BossStatus.Fight &&
			mBuildingManager.mBossStatus != BuildingManager.BossStatus.Shoot)
			return true;
		return false;
	}

	float mPowerDelayTime;
	bool isSpecCamBack;
	void Update () {	
		// Frame-time scale: 1.0 at 50 fps and 2.0 at 25 fps, so per-frame logic keeps the same
		// pace.
		float fixedTime = (Time.deltaTime) * 50.0f;
		if(GameManager.IsGameOver) return;
		// The tutorial updates before the pause check, so it keeps running while paused.
		if(mTutoManager.IsTutorialMode){
			mTutoManager.UpdateFrame();
		}

		if(GameManager.IsGamePause){
			return;
		}

		// Fires once per session, when the clock first reads 20 seconds or less.
		if(!mTimeWarningSound && (mIngameManager.mTimeZone.GetSecond() <= 20)){
			mTimeWarningSound = true;
			GlobalManager.instance.Eff_Sound("HurryUp");
			mIngameManager.mTopAlertControl.SetAlert("Hurry up!");
		}

		if(mGameState == 0){
			mRuleManager.UpdateFrame();
			CheckPlayer(fixedTime);
			mBuildingManager.Update(fixedTime);
			mIngameManager.UpdateFrame();
			CheckPowerBall();
			foreach(GameObject obj in mRemoveList){
				Destroy(obj);
			}
		}else if(mGameState == 1){
			mCharacterControl.mSpec_Ready.DoAnim("anim");
			// The frame index adds up each update's frame-time scale (deltaTime * 50), so at 50 fps
			// it advances one frame per update.
			int curFrame = (int)mSpecFrame;
			mCharacterControl.mSpec_Ready.SetCurFrame(curFrame);
			mCharacterControl.PlayAnim(CharacterControl.Status.SpecialReady, curFrame);
			
			mSpecFrame += fixedTime;
			CheckPlayer(fixedTime);
			CheckPowerBall();
			
			foreach(GameObject obj in mRemoveList){
				Destroy(obj);
			}
			// With timeScale 0.5 at 50 real fps, fixedTime is about 0.5, so reaching frame 33
			// takes about 66 updates. Then the special fires and play returns to state 0.
			if(curFrame >= 33){
				mCharacterControl.mSpec_Ready.gameObject.SetActive(false);
				mCharacterControl.mSpecBackGround.gameObject.SetActive(false);
				mPlayer.SpecialDelegate();
				mGameState = 0;
				mSpecFrame = 0;
				Time.timeScale = 1.0f;
			}
		}

		// Swipes are read in both states.
		checkSweapInput();

		if(isSpecCamBack){
			mPlayerCam.transform.localPosition = Vector3.Lerp(mPlayerCam.transform.localPosition,new Vector3(0,47.5f,-364f),Time.deltaTime * 10);
		}
		
		// Each frame the character covers deltaTime * (10 + speed * 0.5) of the remaining gap.
		// With speed 10 at 0.02 s, that is 0.3 of the gap.
		Vector3 target = new Vector3(mTargetXPos*25, 0, 0);
		mCharacterControl.mSpriteSpot.transform.localPosition = Vector3.Lerp(
			mCharacterControl.mSpriteSpot.transform.localPosition,
			target,
			Time.deltaTime * (10 + mPlayer.mSpeed * 0.5f));

		// The background layers move against the lane, the shadow layer more: lane 1 gives -1.2
		// and -2.8.
		float bgMove = 1.2f;
		float bgShadowMove = 2.8f;
		Vector3 BgTarget = new Vector3(mTargetXPos * -bgMove, 0, 0);
		mBgBuildings.localPosition = Vector3.Lerp(mBgBuildings.localPosition, BgTarget, Time.deltaTime * 3.5f);
		Vector3 BgShadowTarget = new Vector3(mTargetXPos * -bgShadowMove, 0, 0);
		mBgShadowBuildings.localPosition = Vector3.Lerp(mBgShadowBuildings.localPosition, BgShadowTarget, Time.deltaTime * 3.5f);
		// mPos can change without mPrevPos through attacks and swipes, so those also end here.
		// Within 0.6 units the character snaps to the lane, goes to idle (air or ground), and
		// IsMove clears.
		if(mPrevPos != mPos){
			if((target - mCharacterControl.mSpriteSpot.transform.localPosition).sqrMagnitude <= 0.6f*0.6f){
				
				mCharacterControl.mSpriteSpot.transform.localPosition = target;
				if(mPlayer.mAir){
					mCharacterControl.SetIdle(CharacterControl.Status.JumpIdle);
				}else{
					mCharacterControl.SetIdle(CharacterControl.Status.Idle);
				}
				
				mPrevPos = mPos;
				IsMove = false;
			}
		}
	}
	/// <summary>
	/// On the first frame of Dead the status turns into SuperDead and the block is released. Each
	/// later frame with the guard still up releases it again.
	/// </summary>
	private void CheckPlayer(float fixedTime){
		mPlayer.Update(fixedTime);

		if(mPlayer.mPlayerStatus == Player.PlayerStatus.Dead){
			mPlayer.mPlayerStatus = Player.PlayerStatus.SuperDead;
			mPlayer.BlockUpDelegate();
		}else if(mPlayer.mPlayerStatus == Player.PlayerStatus.SuperDead &&
			mPlayer.mGuard){
			mPlayer.BlockUpDelegate();
		}

		if(!isBlockPress)
			BlockCoolTimeControl();

		if(mPlayer.mSpecial == 1)
			SpecialCoolTimeControl();
	}

	/// <summary>
	/// Each active ball moves 250 units per second along its own x axis. It hits when its y reaches
	/// the last live building that no ball has hit yet. Against a boss the ball is spent and
	/// reflects the boss. Otherwise the building is marked hit and dead, so it is counted once.
	/// With no target, or above y 320, the ball ends and damage is restored.
	/// </summary>
	private void CheckPowerBall(){
		foreach(GameObject obj in mPlayer.mPowerBall){
			if(!obj.activeSelf) continue;
			obj.transform.Translate(Vector3.right * Time.deltaTime * 250);
			Floor lastBuilding = mBuildingManager.GetLastBuilding();
			if(lastBuilding != null && !lastBuilding.IsDead && !lastBuilding.IsSpecHit){
				if(obj.transform.position.y >= lastBuilding.transform.position.y){
					if(mBuildingManager.mBossStatus != BuildingManager.BossStatus.None){						
						mBuildingManager.Hit(0, true);
						obj.SetActive(false);
						mBuildingManager.Reflect(-1);
						mPlayer.mDamage = mPlayer.mDamageSave;
						IsSpecialing = false;
					}else{
						mBuildingManager.Hit(0, true);
						lastBuilding.IsSpecHit = true;
						lastBuilding.IsDead = true;
					}

				}
			}else{
				obj.SetActive(false);
				mPlayer.mDamage = mPlayer.mDamageSave;
				IsSpecialing = false;
			}
			if(obj.transform.position.y >= 320){
				obj.SetActive(false);
				IsSpecialing = false;
				mPlayer.mDamage = mPlayer.mDamageSave;
			}
			
		}
	}

	/// <summary>
	/// The sprite takes the value before the increment, so it trails by one frame. From the first
	/// frame the fill reaches 1, both are pinned at 1.
	/// </summary>
	private void BlockCoolTimeControl(){
		if(mBlockCTSprite.fillAmount >= 1.0f){
			mBlockCTSprite.fillAmount = 1.0f;
			mBlockCoolTime = 1.0f;
			return;
		}
		mBlockCTSprite.fillAmount = mBlockCoolTime;
		mBlockCoolTime += mCoolTimeChargeAmount * Time.deltaTime * 100f;
	}

	private float amount;

	/// <summary>
	/// The drain builds up across calls and resets only when the gauge empties. Emptying forces the
	/// block to release and clears isBlockPress.
	/// </summary>
	public void BlockCoolTimeReduce(){
		if(mBlockCTSprite.fillAmount <= 0f){
			mBlockCoolTime = 0;
			mBlockCTSprite.fillAmount = 0;
			amount = 0;
			mPlayer.BlockUpDelegate();
			isBlockPress = false;
			return;
		}
		mBlockCTSprite.fillAmount = mBlockCoolTime;
		amount += mCoolTimeReduceAmount;
		mBlockCoolTime -= amount;
	}

	/// <summary>
	/// Same scheme as the block gauge. When full, the ready particle shows only if the special
	/// button is visible.
	/// </summary>
	private void SpecialCoolTimeControl(){
		if(mSpecialCTSprite.fillAmount >= 1.0f){
			if(mSpecialButton.gameObject.activeSelf){
				mSpecEnableParticle.SetActive(true);
			}
			mSpecialCTSprite.fillAmount = 1.0f;
			mSpecialCoolTime = 1.0f;
			return;
		}
		mSpecialCTSprite.fillAmount = mSpecialCoolTime;
		mSpecialCoolTime += mSpecialChargeAmount * Time.deltaTime * 100f;
	}

	/// <summary>
	/// Adds straight to the sprite fill, so one call can pass 1 (0.95 + 0.1 = 1.05); the next call
	/// clamps it.
	/// </summary>
	public void ChargingFiber(float amount){
		if(mFiberStatus != FiberStatus.None)
			return;

		if(mFiberCTSprite.fillAmount >= 1.0f){
			mFiberCTSprite.fillAmount = 1.0f;
			return;
		}
		mFiberCTSprite.fillAmount += amount;
	}

	public List<GameObject> mRemoveList = new List<GameObject>();

	/// <summary>
	/// With the LastSpurt item the player revives instead. The item flag and the gauge item are
	/// cleared, so the next game over goes on to scoring.
	/// </summary>
	public void GameOver(){
		if(GlobalManager.instance.mShopDB.LastSpurt){
			StartCoroutine("spurt");
			mIngameManager.mTimeZone.SetSpurt(49, 0);
			mIngameManager.mLastSpurt.SetActive(true);
			mCharacterControl.mSpriteSpot.gameObject.SetActive(true);
			GameManager.IsGameOver = false;
			mPlayer.mPlayerStatus = Player.PlayerStatus.Alive;
			mBuildingManager.Reflect(-0.5f);
			mIngameManager.mMyGage.RemoveItem("Spurt");
			mIngameManager.ManageShieldTime();
			mIngameManager.ManageDamage();
			GlobalManager.instance.mShopDB.LastSpurt = false;
			return;
		}

		mGameOver.gameObject.SetActive(true);
		mGameOver.Play();
		Time.timeScale = 1.0f;
		mIngameManager.mBossWeapon.Stop();
		GlobalManager.instance.mShopDB.Reset();
		StartCoroutine(getOverProcess());
	}

	/// <summary>
	/// iTween calls fillSprite by name each update, filling the HP gauge from 0 to 0.5 over 1.2 s.
	/// </summary>
	private IEnumerator spurt(){
		yield return new WaitForSeconds(0.2f);
		mCharacterControl.mSpriteSpot.gameObject.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 0.5f, "time",1.2f, 
			"easetype", iTween.EaseType.easeInCubic, "onupdate", "fillSprite", "onupdatetarget", this.gameObject));
		yield return new WaitForSeconds(1.5f);
		mIngameManager.mLastSpurtAnim.Play("SuperJumpBack");
		yield return new WaitForSeconds(0.2f);
		mIngameManager.mLastSpurt.SetActive(false);
	}

	/// <summary>
	/// The label shows the fill times 100, or times 200 with LifeUp: a fill of 0.5 with LifeUp
	/// reads 100 over mTotalLife.
	/// </summary>
	private void fillSprite(float data){
		int HP = 100;
		if(GlobalManager.instance.mShopDB.LifeUp){
			HP = 200;
		}else{
			HP = 100;
		}
		mIngameManager.mMyGage.mGage.fillAmount = data;
		mIngameManager.mMyGage.mHpLabel.text = (int)(data*HP) + "/" + mPlayer.mTotalLife;
	}

	/// <summary>
	/// Counts are read from mGameDB and the score is written to the GlobalManager copy. With 20
	/// floors, 10 robots, 4 criticals, a max combo of 12 and 2 mega slashes the score is 100 + 30 +
	/// 20 + 120 + 30 = 300.
	/// </summary>
	private IEnumerator getOverProcess(){
		yield return new WaitForSeconds(0.5f);
		
		GlobalManager.instance.SetLoading(true);

		GlobalManager.instance.mGameDB.mGameScore = 
			  mGameDB.mDestroyFloor * 5 
			+ mGameDB.mDestroyRobot * 3 
			+ mGameDB.mCritical * 5
			+ mGameDB.mMaxCombo * 10
			+ mGameDB.mMaxMegaSlash * 15;

		GlobalManager.instance.mGameDB.mMaxScore = Mathf.Max(GlobalManager.instance.mGameDB.mMaxScore, GlobalManager.instance.mGameDB.mGameScore);

		int getGold = GlobalManager.instance.mGameDB.mMaxGem;
		// The server replies by calling OnFinishComplete on this object by name.
		GlobalManager.instance.mServer.GameFinish(gameObject, "OnFinishComplete", GlobalManager.instance.mGameDB.mGameScore, mGameDB.mMaxCombo, mGameDB.mDestroyFloor, getGold);
	}

	private void OnFinishComplete(JSONObject data){
		Debug.Log("Result  : " + data);

		GlobalManager.instance.SetLoading(false);

		SetResult();
	}

	private void checkMission(){
		Debug.Log("checkMission");
		SetResult();
	}

	private void checkLevelup(){
		SetResult();
	}

	public void SetResult(){
		mResultPop.SetResultPop();
	}
	
	/// <summary>
	/// With timeScale 0, Update still runs but scaled deltaTime is 0, so lerps and gauges stop.
	/// </summary>
	private void ViewOption(){
		Time.timeScale = 0;
		mOption.gameObject.SetActive(true);
	}

	private List<GameObject> mEffSound = new List<GameObject>();
	/// <summary>
	/// Reuses an inactive pooled object with the same name, otherwise loads Sounds/name. The pool
	/// grows whenever all matches are busy. DeactiveThisTimed.Reset is called each time an object
	/// is handed out.
	/// </summary>
	public void Eff_Sound(string name){
		GameObject obj = null;
		foreach(GameObject o in mEffSound){
			if(!o.activeSelf && o.name == name){
				obj = o;
				break;
			}
		}
		if(obj == null){
			obj = loadPrefab("Sounds/" + name);
			obj.name = name;
			mEffSound.Add(obj);
		}
		obj.transform.parent = mSoundPoint.transform;
		obj.SetActive(true);
		obj.GetComponent<DeactiveThisTimed>().Reset();
		obj.GetComponent<SoundControl>().PlaySound();
	}

	private List<GameObject> mEffPrefab = new List<GameObject>();
	/// <summary>
	/// Pooled by id rather than by path, so objects from the same prefab under different ids are
	/// kept apart. A PackedSprite animation plays only when isanim is set and the component exists.
	/// </summary>
	public GameObject Eff_Prefab(string name, Transform parent, bool isanim, string id){
		GameObject obj = null;
		foreach(GameObject o in mEffPrefab){
			if(!o.activeSelf && o.name == id){
				obj = o;
				break;
			}
		}
		if(obj == null){
			obj = loadPrefab(name);
			obj.name = id;
			mEffPrefab.Add(obj);
		}
		obj.transform.parent = parent;
		obj.SetActive(true);
		if(isanim){
			PackedSprite p = obj.GetComponent<PackedSprite>();
			if(p != null){
				p.PlayAnim(0);
			}
		}
		return obj;
	}

	/// <summary>
	/// Paths are relative to Resources/Prefab. If nothing loads, Instantiate gets null and throws.
	/// </summary>
	public GameObject loadPrefab(string url){
		UnityEngine.Object prefab = Resources.Load("Prefab/" + url);
		GameObject obj = Instantiate(prefab) as GameObject;
		return obj;
	}

}
