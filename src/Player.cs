/*
 * Drives the player character of a side-on action game in which the player jumps up into a
 * descending stack of buildings and either slashes at them or guards against them. Input handlers
 * such as AttackDelegate, JumpDelegate and BlockDownDelegate only set flags and reset
 * mAnimationFrame. Update is called once per tick with a time step. It advances whichever
 * animation is active, integrates the jump with speed-based gravity, lands the player, and tests
 * the head and blade against mMain.mBuildingManager.mLastBuildingY to deal hits, reflect on a
 * guard or clamp the position. Effects are pooled in GameObject lists and reused once inactive,
 * while PoolObject is a separate name-keyed store.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Player
{
	/// <summary>
	/// Owning loop through which the player reaches the character sprite, building manager,
	/// tutorial, in-game manager and sounds. The constructor and SetStat both use it, so it must be
	/// fully set up before a Player is built.
	/// </summary>
	MainLoop mMain;
	
	/// <summary>
	/// True from JumpDelegate until Update sees mY drop below mCharacterStandPosY. It selects
	/// jump-slash or ground-slash animations and which building-collision branch Update runs.
	/// </summary>
	public bool mAir;
	public bool mHit;
	
	public bool mAttacking;
	public bool mSpecialing;
	bool mJumpPress;
	public bool mGuard;
	public bool mBlockAnim;
	
	bool mGuardHit;	//전환용
	
	/// <summary>
	/// Set once a swing has hit the building so that swing deals damage only once. It is cleared
	/// whenever a new swing starts or a held swing loops.
	/// </summary>
	public bool mCheckOneAttack;
	
	public bool IsDead;
	public float mX;
	public float mY;
	public float mVx;
	public float mVy;
	/// <summary>
	/// Single frame counter shared by the attack, special, jump, block and hit animations. Each
	/// delegate resets it to 0, so starting one action restarts the count for whatever animation
	/// Update plays next.
	/// </summary>
	public float mAnimationFrame;
	float mGravity = 0.06f;
	
	public float mTotalLife;
	public float mLife;
	public int mDamage;
	public int mDamageSave;
	public float mCriticalDistance;
	public float mCriticalRate;
	public int mPenetration;
	public int mSpeed;
	/// <summary>
	/// Fraction of incoming damage removed; SetStat stores the Defence stat times 0.01.
	/// </summary>
	public float mDefence;
	
	
	
	public int mCooltime;
	public int mSpecial;
	public float mPenetrationDamangeRate;
	
	/// <summary>
	/// Ground line; Update snaps mY back here whenever a fall takes it below.
	/// </summary>
	public float mCharacterStandPosY = 41.0f;
	/// <summary>
	/// Reach from mY to the blade tip; a swing can damage the building once mY plus this reaches
	/// mLastBuildingY.
	/// </summary>
	public float mCharacterHeadToEndY = 37.0f;
	
	public CharacterControl.Status mAttackStatus = CharacterControl.Status.L_Slash;
	public CharacterControl.Status mJumpAttackStatus = CharacterControl.Status.L_JumpSlash;
	
	/// <summary>
	/// Both tables are indexed by mSpeed-1, so Speed must lie in 1 to 10; jump launch speed and
	/// gravity grow together with speed.
	/// </summary>
	private float[] mJumpStat = new float[] {4.5f, 5.0f, 6.0f, 6.5f, 7.0f, 8.0f, 8.5f, 9.0f, 10.0f, 11.0f};
	private float[] mGravityStat = new float[] {0.08f, 0.095f, 0.100f, 0.120f, 0.15f, 0.2f, 0.21f, 0.24f, 0.285f, 0.35f};
	
	/// <summary>
	/// Depth written on every Update, replacing the -10 the constructor uses.
	/// </summary>
	private float mCharacterZ = -40;
	
	public enum ComboStatus
	{
		Default = 0,
		Slash = 1,
		ComboSlash = 2,
		PerfectSlash = 3,
		MegaSlash = 4,
	}
	public ComboStatus mComboStatus;
	
	
	public enum PlayerStatus
	{
		Alive,
		Dead,
		SuperDead,
		Init,
	}
	public PlayerStatus mPlayerStatus;
	
	
	
	
	/// <summary>
	/// Effect pools: the Eff_ methods reuse the first inactive entry and instantiate and append a
	/// new one only when none is free, so these lists only grow.
	/// </summary>
	public List<GameObject> mPowerBall = new List<GameObject>();
	private List<GameObject> mFire = new List<GameObject>();
	
	private GameObject mEnergyUpSound;
	
	private List<GameObject> mJumpParticle = new List<GameObject>();
	private List<GameObject> mBlock = new List<GameObject>();
	private List<GameObject> mBlockParticle = new List<GameObject>();
	
	
	private SoundControl mJumpSound0;
	private SoundControl mJumpSound1;
	
	private bool isShildGuard;
	
	private SoundControl mBlockSound;
	private SoundControl mBlockVoiceSound0;
	private SoundControl mBlockVoiceSound1;
	private SoundControl mBlockVoiceSound2;
	

	/// <summary>
	/// Starts alive on the ground at x 320, then loads stats for the avatar currently held in
	/// GlobalManager's game DB.
	/// </summary>
	public Player(MainLoop main)
	{
		mMain = main;
		mAir = false;
		mAttacking = false;
		mHit = false;
		mPlayerStatus = Player.PlayerStatus.Alive;
		mX = 320;
		mY = mCharacterStandPosY;
		mMain.mCharacterControl.transform.position = new Vector3(mX, mY, -10);
		
		SetStat();
	}
	
	/// <summary>
	/// Looks up the current avatar's stat row by character id, grade and level, then converts it to
	/// runtime values. For example, Defence 20 becomes mDefence 0.2 and Disposition 15 becomes
	/// mCriticalDistance 1.5. Character ids 1 and 2 get mPenetration 1 at rate 0.2, id 3 gets 2 at
	/// 0.5, and any other id leaves both unchanged.
	/// </summary>
	public void SetStat()
	{
		AvatarInfo av = GlobalManager.instance.mGameDB.mNowAvatar;
		CharacterStatDetail detail = GlobalManager.instance.mCharacterStatDB.GetCharacterStatDetail(av.ChId, av.Grade, av.Lv);
		
		
		// mDamageSave keeps the base value so SpecialDelegate can raise mDamage from it.
		mDamage = mDamageSave = detail.Damege;
		mCriticalDistance = detail.Disposition* 0.1f;
		mCriticalRate = detail.Critical;
		mDefence = detail.Defence * 0.01f;
		mSpeed = detail.Speed;
		// Replaces the 0.06 default with the per-speed table value, e.g. Speed 3 gives 0.100.
		mGravity = mGravityStat[mSpeed-1];
		mCooltime = detail.Cooltime;
		mSpecial = detail.Special;
		
		
		mMain.mIngameManager.mMyGage.SetGage(mLife,av.ChId,av.Grade);
		
		
		if(av.ChId == 1) 
		{
			mPenetration = 1;
			mPenetrationDamangeRate = 0.2f;
		}
		else if(av.ChId == 2)
		{
			mPenetration = 1;
			mPenetrationDamangeRate = 0.2f;
		}
		else if(av.ChId == 3)
		{
			mPenetration = 2;
			mPenetrationDamangeRate = 0.5f;
		}
	}
	
	/// <summary>
	/// Integer halving rounds down, so mDamage 7 gives a lower bound of 3; with mDamage 100 the
	/// roll lies between 50 and 100.
	/// </summary>
	public int GetDamage()
	{
		return MTRandom.Range(mDamage/2,mDamage);
	}
	
	public float GetCriticalDistance()
	{
		return mCriticalDistance;
	}
	
	public float GetCriticalRate()
	{
		return mCriticalRate;
	}
	
	public float GetPenerationRate()
	{
		return MTRandom.Range(0.2f, 0.5f);
	}
	
	/// <summary>
	/// Ignored while a special runs. Each press flips between the left and right slash, or the left
	/// and right jump slash when airborne, so consecutive swings alternate sides. Resetting the
	/// flags and frame lets Update start the new swing and allows it one fresh building hit.
	/// </summary>
	public void AttackDelegate(CharacterControl.Status status)
	{
		if(mSpecialing)
		{
			return;
		}
		
		// Removes any energy-up sound object still playing before the swing starts.
		if(mEnergyUpSound != null)
		{
			UnityEngine.Object.Destroy(mEnergyUpSound);
		}
		
		if(mAir)
		{
			if(mJumpAttackStatus == CharacterControl.Status.L_JumpSlash)
			{
				mJumpAttackStatus = CharacterControl.Status.R_JumpSlash;
			}
			else if(mJumpAttackStatus == CharacterControl.Status.R_JumpSlash)
			{
				mJumpAttackStatus = CharacterControl.Status.L_JumpSlash;
			}
			
		}
		else
		{
			if(mAttackStatus == CharacterControl.Status.L_Slash)
			{
				mAttackStatus = CharacterControl.Status.R_Slash;
			}
			else if(mAttackStatus == CharacterControl.Status.R_Slash)
			{
				mAttackStatus = CharacterControl.Status.L_Slash;
			}
		}
		
		mAttacking = true;
		mCheckOneAttack = false;
		
		mJumpPress = false;
		mHit = false;
		mAnimationFrame = 0;	
		
		GlobalManager.instance.Eff_Sound("Action/" + mMain.mGameDB.mNowAvatar.ChId +  "_Blade0");	
	}
	
	public void ChargingEnergy()
	{
	}
	
	/// <summary>
	/// Raises mDamage to the base plus 500, so GetDamage then rolls between (base+500)/2 and
	/// base+500. Update ends the special once the special animation passes frame 13.
	/// </summary>
	public void SpecialDelegate()
	{
		if(mSpecialing)
		{
			return;
		}
		
		mSpecialing = true;
		
		mDamage = mDamageSave + 500;
		
		Eff_Spec_PowerBall();
		
		mJumpPress = false;
		mHit = false;
		mAnimationFrame = 0;
		
		mMain.mCharacterControl.mSpec_ReadyCircle.gameObject.SetActive(true);
		mMain.mCharacterControl.mSpec_ReadyCircle.PlayAnim(0);
		
		mMain.Eff_Sound("Spec_Ball");
		
		GlobalManager.instance.Eff_Sound("Action/" + mMain.mGameDB.mNowAvatar.ChId +  "_MegaSlashVoice0");
	}
	
	/// <summary>
	/// Enters the special state without effects, sound or a damage change, and mirrors that state
	/// into mMain.IsSpecialing.
	/// </summary>
	public void JustSpec()
	{
		mSpecialing = true;
		
		mJumpPress = false;
		mHit = false;
		mAnimationFrame = 0;
		
		mMain.IsSpecialing = true;
	}
	
	/// <summary>
	/// Starts guarding; a SuperDead status is set back to Alive here. Clearing mHit and resetting
	/// the frame cancels any hit animation, which is why DecreaseLife sets mHit only after calling
	/// this.
	/// </summary>
	public void BlockDownDelegate()
	{
		if(mSpecialing)
		{
			return;
		}
		
		if(mPlayerStatus == Player.PlayerStatus.SuperDead)
		{
			mPlayerStatus = Player.PlayerStatus.Alive;
		}
		
		mGuard = true;
		
		mAttacking = false;
		mJumpPress = false;
		mHit = false;
		mAnimationFrame = 0;
		
		mMain.mCharacterControl.PlayAnim(CharacterControl.Status.Block, 0);
	}
	
	/// <summary>
	/// Ends guarding and picks the idle pose for ground or air; mHit and the frame are left
	/// untouched.
	/// </summary>
	public void BlockUpDelegate()
	{
		if(mSpecialing)
		{
			return;
		}
		
		mGuard = false;
		
		mAttacking = false;
		mJumpPress = false;
		
		if(!mAir)
		{
			mMain.mCharacterControl.SetIdle(CharacterControl.Status.Idle);
		}
		else
		{
			mMain.mCharacterControl.SetIdle(CharacterControl.Status.JumpIdle);
		}
	}
	
	/// <summary>
	/// Refuses while airborne, during a special, or when the building's lower edge is already at or
	/// below head height, since a jump would then start inside it. Launch speed comes from
	/// mJumpStat; for example, Speed 3 gives mVy 6.0.
	/// </summary>
	public void JumpDelegate()
	{
		if(mAir)
		{
			return;
		}
		
		if(mSpecialing)
		{
			return;
		}
		
		if(mMain.mBuildingManager.mLastBuildingY <= mY + GetHeadHitHeight())
		{
			return;
		}	
		
		mAir = true;
		mJumpPress = true;
		mAnimationFrame = 0;
		mVy = mJumpStat[mSpeed-1];		
		
		int rand = MTRandom.Range(0, 2);
		mMain.Eff_Sound("Jump" + rand);
		
		mMain.mCharacterControl.mL_SlideSmoke.gameObject.SetActive(false);
		mMain.mCharacterControl.mR_SlideSmoke.gameObject.SetActive(false);
		
		Eff_JumpParticle();
	}
	
	/// <summary>
	/// Reuses an inactive jump effect or loads a new one, then reactivates it and its children and
	/// pins it to the sprite spot.
	/// </summary>
	private void Eff_JumpParticle()
	{
		
		GameObject effect = null;
		foreach(GameObject obj in mJumpParticle)
		{
			if(!obj.activeSelf)
			{
				effect = obj;
				break;
			}
		}
		
		if(effect == null)
		{
			effect = loadEffectPrefab("JumpEffect");
			effect.name = "JUMP_EFFECT";
			mJumpParticle.Add(effect);
		}
		
		effect.SetActive(true);
		SetVisible(effect, true);
		effect.GetComponent<DeactiveThisTimed>().Reset();
		
		effect.transform.parent = mMain.mCharacterControl.mSpriteSpot.transform;
		effect.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Handles damage dealt by the boss. An active shield absorbs the hit, spends one shield
	/// counter and sets isShildGuard so Update treats the next ground contact as guarded. SuperDead
	/// also absorbs the hit and forces a guard. Otherwise the boss damage is reduced by defence
	/// (100 at mDefence 0.2 gives 80), passed to the time zone, and the player is marked Dead.
	/// </summary>
	public void DecreaseLife()
	{
		if(GameManager.IsShield)
		{
			shield();
			isShildGuard = true;
			mMain.mIngameManager.mMyGage.mShieldSlot.DecreaseCounter();
			return;
		}
		
		if(mPlayerStatus == PlayerStatus.SuperDead)
		{
			shield();
			
			mGuard = true;
			mAttacking = false;
			return;
		}
		
		int demage = mMain.mIngameManager.mBossManager.GetDemage();
		demage = (int)(demage - demage * mDefence);
		
		mMain.mIngameManager.mTimeZone.SetAddTime(demage, 0,false);
		
		// Records the cleared wave count, one less than the current wave.
		GlobalManager.instance.mGameDB.mDestroyBuilding = mMain.mBuildingManager.mWave-1;
		
		
		// Once the game is over the sprite is hidden instead of spawning the dead effect.
		if(GameManager.IsGameOver)
		{
			mMain.mCharacterControl.mSpriteSpot.gameObject.SetActive(false);
		}
		else
		{
			GameObject deadEffect = loadEffectPrefab("Dead");
			deadEffect.transform.parent = mMain.mCharacterControl.transform;
			deadEffect.transform.localPosition = new Vector3(0,0,0);	
		}
		
		GlobalManager.instance.Eff_Sound("Action/" + mMain.mGameDB.mNowAvatar.ChId +  "_DeadVoice");
		
		mPlayerStatus = PlayerStatus.Dead;
		iTween.ShakePosition(mMain.mCharacterControl.gameObject, new Vector3(2.2f, 2.2f, 0), 0.25f);
		mMain.mCharacterControl.PingPongFade();
		
		// Order matters here: BlockDownDelegate clears mHit and the frame, so the hit animation
		// flags must be set after it.
		BlockDownDelegate();
		
		mHit = true;
		mAnimationFrame = 0;
	}
	

	/// <summary>
	/// Uses the same shield and SuperDead handling as DecreaseLife, but the damage comes from the
	/// caller and the combo counter is reset. It plays no shake, dead effect, guard or hit
	/// animation.
	/// </summary>
	public void DemageLife(int demage)
	{			
		if(GameManager.IsShield)
		{
			shield();
			isShildGuard = true;
			mMain.mIngameManager.mMyGage.mShieldSlot.DecreaseCounter();
			return;
		}
		
		if(mPlayerStatus == PlayerStatus.SuperDead)
		{
			shield();
			
			mGuard = true;
			mAttacking = false;
			return;
		}
		
		GameManager.mCombo = 0;
		demage = (int)(demage - demage * mDefence);
		
		mMain.mIngameManager.mTimeZone.SetAddTime(demage, 0,false);
		
		GlobalManager.instance.mGameDB.mDestroyBuilding = mMain.mBuildingManager.mWave-1;
		
		if(GameManager.IsGameOver)
		{			
			mMain.mCharacterControl.mSpriteSpot.gameObject.SetActive(false);
		}	
		
		GlobalManager.instance.Eff_Sound("Action/" + mMain.mGameDB.mNowAvatar.ChId +  "_DeadVoice");
		
		mPlayerStatus = PlayerStatus.Dead;
		
		mMain.mCharacterControl.PingPongFade();
	}
	
	/// <summary>
	/// Instantiates a fresh shield effect on every call rather than pooling it, placed 9.5 units
	/// above the character.
	/// </summary>
	private void shield()
	{
		mMain.Eff_Sound("SuperDeadBlock");
		
		GameObject bigEffect = loadEffectPrefab("SuperDeadShield");
		bigEffect.transform.parent = mMain.mCharacterControl.transform;
		bigEffect.transform.localPosition = new Vector3(0,9.5f,0);
	}
	
	/// <summary>
	/// Coroutine that, after 0.2 seconds, drops the guard and returns the sprite to idle.
	/// </summary>
	private IEnumerator deadGuard()
	{
		yield return new WaitForSeconds(0.2f);
		
		mGuard = false;
		mMain.mCharacterControl.SetIdle(CharacterControl.Status.Idle);
	}
	
	/// <summary>
	/// Runs one player tick in a fixed order: keyboard input, the attack or special animation, jump
	/// integration, landing, the blade hit test, guard cooldown, head collision with the building,
	/// tutorial checks, block and hit animations, block sounds, and finally writing mX and mY to
	/// the sprite.
	/// </summary>
	public void Update(float fixedTime)
	{
		// Cleared every tick so block sounds play only in the tick a guarded collision happens.
		mGuardHit = false;
		
		// Keyboard input is ignored while the boss sequence is over, ending or waiting.
		if(mMain.mBuildingManager.mBossStatus != BuildingManager.BossStatus.Over && mMain.mBuildingManager.mBossStatus != BuildingManager.BossStatus.OverReady && mMain.mBuildingManager.mBossStatus != BuildingManager.BossStatus.Wait)
		{
			if(Input.GetKeyDown(KeyCode.UpArrow))
			{
				mMain.jump(true);
			}
			
			if(Input.GetKeyUp(KeyCode.UpArrow))
			{
				mMain.jump(false);
			}
			
			if(Input.GetKeyDown(KeyCode.Z))
			{
				AttackDelegate(CharacterControl.Status.L_Slash);
			}
			
			if(Input.GetKeyDown(KeyCode.DownArrow))
			{
				BlockDownDelegate();
			}
			
			if(Input.GetKeyUp(KeyCode.DownArrow))
			{
				BlockUpDelegate();
			}
			
			if(Input.GetKeyDown(KeyCode.LeftArrow))
			{
				mMain.LeftMove(true);
			}
			
			if(Input.GetKeyUp(KeyCode.LeftArrow))
			{
				mMain.LeftMove(false);
			}
			
			if(Input.GetKeyDown(KeyCode.RightArrow))
			{
				mMain.RightMove(true);
			}
			
			if(Input.GetKeyUp(KeyCode.RightArrow))
			{
				mMain.RightMove(false);
			}
			
			if(Input.GetKeyDown(KeyCode.Space))
			{
				mMain.special(true);
			}
		}
		
		// A ground swing ends after frame 10, which takes twelve ticks from frame 0; an air swing
		// ends at frame 10. Holding attack restarts the swing, and the increment below makes each
		// repeat start at frame 1.
		if(mAttacking)
		{
			if(!mAir)
			{
				mMain.mCharacterControl.PlayAnim(mAttackStatus, mAnimationFrame);
				
				
				if(mAnimationFrame > 10.0f)
				{
					if(mMain.IsAttackPress)
					{
						mAnimationFrame = 0;
					}
					else
					{
						mAttacking = false;
					}
					
					mCheckOneAttack = false;
					mMain.mCharacterControl.SetIdle(CharacterControl.Status.Idle);
				}
			}
			else
			{
				mMain.mCharacterControl.PlayAnim(mJumpAttackStatus, mAnimationFrame);
				
				
				if(mAnimationFrame >= 10.0f)
				{
					if(mMain.IsAttackPress)
					{
						mAnimationFrame = 0;
					}
					else
					{
						mAttacking = false;
					}

					mCheckOneAttack = false;
				}
			}
			
			mAnimationFrame ++;
		}
		else if(mSpecialing)
		{
			// A special runs past frame 13 in either pose, but only a ground special switches back
			// to the idle pose.
			if(!mAir)
			{
				mMain.mCharacterControl.PlayAnim(CharacterControl.Status.Special, mAnimationFrame);
				
				if(mAnimationFrame > 13.0f)
				{
					mSpecialing = false;
					mMain.mCharacterControl.SetIdle(CharacterControl.Status.Idle);
				}
				
			}
			else
			{
				mMain.mCharacterControl.PlayAnim(CharacterControl.Status.Special, mAnimationFrame);
				
				if(mAnimationFrame > 13.0f)
				{
					mSpecialing = false;
				}
			}
			
			mAnimationFrame ++;
		}
		
		// 캐릭터 점프
		if(mAir == true)
		{
			// Explicit Euler step: with mVy 6.0, gravity 0.1 and a time step of 1, mY rises by 6.0
			// and mVy becomes 5.9 for the next tick.
			mY += mVy*fixedTime;
			mVy -= mGravity*fixedTime;
			
			// The jump animation runs frames 0 to 9 only while no attack or hit is playing; after
			// that mJumpPress is dropped and the pose holds.
			if(mJumpPress && !mAttacking && !mHit)
			{
				mMain.mCharacterControl.PlayAnim(CharacterControl.Status.Jump, mAnimationFrame);
				
				if(mAnimationFrame<9)
				{
					mAnimationFrame++;
				}
				else
				{
					mJumpPress = false;
				}
			}
		}
		
		
		
		// Landing check: any fall below the ground line snaps back to it, but the landing sound,
		// effect and re-jump fire only if the player was actually airborne.
		if(mY < mCharacterStandPosY)
		{
			bool land = false;
			if(mAir == true)
			{
				mMain.Eff_Sound("Land");
				
				GameObject effect = loadEffectPrefab("LandEffect");
				effect.transform.parent = mMain.mCharacterControl.mSpriteSpot.transform;
				effect.transform.localPosition = Vector3.zero;
				
				land = true;
				
				// During the boss wait, landing moves the camera to the boss and cancels the held
				// jump instead of re-jumping.
				if(mMain.mBuildingManager.mBossStatus == BuildingManager.BossStatus.Wait)
				{
					mMain.mIngameManager.BossInCamera();
					land = false;
					mMain.IsJumpPress = false;
				}
				
				
				if(mMain.mTutorial.mStatus == Tutorial.Status.SpecReady)
				{
					mMain.mTutorial.mStatus = Tutorial.Status.Spec;
				}
			}
			
			mY = mCharacterStandPosY;
			mAir = false;
			mJumpPress = false;
			mAnimationFrame = 0;
			
			if(!mGuard && !mMain.IsMove && !mHit)
			{
				mMain.mCharacterControl.SetIdle(CharacterControl.Status.Idle);
			}
			
			// Holding jump re-launches on landing only with 5 units of clearance: at mY 41 and
			// head height 32, mLastBuildingY must exceed 78.
			if(mMain.IsJumpPress && land)
			{
				if(mY + GetHeadHitHeight() < mMain.mBuildingManager.mLastBuildingY-5)
					JumpDelegate();
			}
			
		}
		
		
		
		if(mAttacking)
		{			
			if(mY + mCharacterHeadToEndY >= mMain.mBuildingManager.mLastBuildingY)
			{
				// The blade's overlap past the building edge becomes the hit amount; for example,
				// mY 50 with reach 37 against an edge at 80 gives 7.
				float demage = ( mY + mCharacterHeadToEndY) -  mMain.mBuildingManager.mLastBuildingY;
				
				// 한번만 히트
				if(mAnimationFrame >= 2 && mAnimationFrame <= 11 && !mCheckOneAttack)
				{
					// Only frames 2 to 11 of a swing can land a hit, and mCheckOneAttack limits
					// each swing to one hit.
					mCheckOneAttack = true;
					mMain.mBuildingManager.Hit(demage, false);
				}
			}
		}
		
		if(mGuard)
		{
			mMain.BlockCoolTimeReduce();
		}
		
		
		if(mAir)
		{
			// In the air, mY is clamped one unit lower than the hit test uses, so the next tick
			// does not collide again: an edge at 200 gives mY 167, and 167 + 32 = 199 is not above
			// 200. A guard also reflects the building and drops mVy by 2.5; without a guard the
			// drop is 0.25.
			if(mY + GetHeadHitHeight() > mMain.mBuildingManager.mLastBuildingY)
			{
				if(mGuard)
				{
					Eff_Block("light");
					mMain.mBuildingManager.Reflect(0);
					mMain.mBuildingManager.mBuilding[mMain.mBuildingManager.mBuilding.Count-1].mSprite.PlayAnim(0);
					
					mVy -= 2.5f;
					
					mY = mMain.mBuildingManager.mLastBuildingY - GetHeadinBuildHeight();
					
					mGuardHit = true;
					mBlockAnim = true;
				}
				else
				{
					mY = mMain.mBuildingManager.mLastBuildingY - GetHeadinBuildHeight();
					mVy -= 0.25f;
				}
				
				if(mMain.mTutoManager.IsTutorialMode && mMain.mTutorial.mStatus == Tutorial.Status.Block)
				{		
					mMain.mTutorial.SetBlock();
				}	
			}
		}
		else
		{
			// On the ground, a descending building reaching the head always cancels any held jump,
			// but the player is held back only when guarding or shielded.
			if(mMain.mBuildingManager.mBossStatus != BuildingManager.BossStatus.Over && mMain.mBuildingManager.mBossStatus != BuildingManager.BossStatus.OverReady && mY + GetHeadHitHeight() > mMain.mBuildingManager.mLastBuildingY)
			{
				// 여기가 울리는 부분			
				
				mMain.IsJumpPress = false;
				
				if(mGuard || isShildGuard)
				{
					mY = mMain.mBuildingManager.mLastBuildingY - GetHeadinBuildHeight();
					
					
					// If the building has come below standing height, the player stays on the
					// ground line and the building is repositioned instead.
					if(mY < mCharacterStandPosY)
					{
						mY = mCharacterStandPosY;
						mMain.mBuildingManager.Reposition();
					}
					
					
					mVy -= 2.5f;
					
					// Reflect and the sprite animation need at least one building in the list.
					if(mMain.mBuildingManager.mBuilding.Count != 0)
					{
						mMain.mBuildingManager.Reflect(0);
						mMain.mBuildingManager.mBuilding[mMain.mBuildingManager.mBuilding.Count-1].mSprite.PlayAnim(0);
					}
					
					
					mGuardHit = true;
					mBlockAnim = true;
					
					Eff_Block("light");
				}
				
			}
		}
			
		
		// 튜토리얼
		if(mMain.mTutoManager.IsTutorialMode && mMain.mTutorial.mStatus == Tutorial.Status.Spec && mMain.mBuildingManager.mLastBuildingY < mY + 50)
		{		
			mMain.mTutorial.SetSpec();
		}
		// 튜토리얼 - end
		
		if(mGuard && mBlockAnim)
		{
			// The guard impact animation shares the frame counter and stops once frame 9 is
			// reached.
			mMain.mCharacterControl.PlayAnim(CharacterControl.Status.Block, mAnimationFrame);

			if(mAnimationFrame > 8.0f)
			{
				mBlockAnim = false;
			}
			
			mAnimationFrame ++;
		}
		
		
		
		// The hit animation advances up to frame 16, then returns to idle on the following tick.
		if(mHit)
		{
			mMain.mCharacterControl.PlayAnim(CharacterControl.Status.Hit, mAnimationFrame);
						
			if(mAnimationFrame < 16.0f)
			{
				mAnimationFrame ++;				
			}
			else
			{
				mHit = false;
				
				mMain.mCharacterControl.SetIdle(CharacterControl.Status.Idle);
			}
			
		}
		
		
		
		
		// The block sound and one random voice play once per guarded collision, silenced for
		// SuperDead. isShildGuard is consumed here, so a shield covers a single contact.
		if(mGuardHit)
		{
			if(mPlayerStatus != PlayerStatus.SuperDead)
			{
				mMain.Eff_Sound("Block");
				int rand = MTRandom.Range(0, 3);
				GlobalManager.instance.Eff_Sound("Action/" + mMain.mGameDB.mNowAvatar.ChId +  "_BlockVoice" + rand);
			}
			
			mGuardHit = false;
			isShildGuard = false;
		}
		
		// Position is written last so every adjustment made above shows in the same tick.
		mMain.mCharacterControl.transform.position = new Vector3(mX, mY, mCharacterZ);
	}
	
	/// <summary>
	/// Zero gravity keeps mVy constant, so a jump neither slows nor falls until fiber time ends and
	/// the speed-based gravity returns.
	/// </summary>
	public void SetFiberTime(bool isfiber)
	{
		if(isfiber)
		{
			mGravity = 0;			
			mMain.mFiberCTSprite.fillAmount = 0;
		}
		else
		{
			mGravity = mGravityStat[mSpeed-1];
		}
	}
	
	
	/// <summary>
	/// Head height above mY used in collision tests; character 3 uses 26 and every other id uses
	/// 32.
	/// </summary>
	public float GetHeadHitHeight()
	{
		int ChId = GlobalManager.instance.mGameDB.mNowAvatar.ChId;
		
		if(ChId == 1) return 32;
		else if(ChId == 2) return 32;
		else if(ChId == 3) return 26;
		
		return 32;
	}
	
	/// <summary>
	/// Clamp offset, always one more than GetHeadHitHeight for the same character, which leaves a
	/// one-unit gap after clamping.
	/// </summary>
	public float GetHeadinBuildHeight()
	{
		int ChId = GlobalManager.instance.mGameDB.mNowAvatar.ChId;
		
		if(ChId == 1) return 33;
		else if(ChId == 2) return 33;
		else if(ChId == 3) return 27;
		
		return 33;
	}
	
	public float GetGuardHeight()
	{
		return GetHeadinBuildHeight() - 1; // 칼날 끝이 가장 빨리 닿는 부분 
	}
	
	
	
	/// <summary>
	/// Pooled per character: entries are named with the character id, so only a ball belonging to
	/// the current avatar is reused.
	/// </summary>
	public void Eff_Spec_PowerBall()
	{
		GameObject effect = null;
		
		foreach(GameObject obj in mPowerBall)
		{
			if(!obj.activeSelf && obj.name == GlobalManager.instance.mGameDB.mNowAvatar.ChId.ToString())
			{
				effect = obj;
				break;
			}
		}
		
		if(effect == null)
		{
			effect = loadEffectPrefab("Eff_seq_Spec_PowerBall_" + GlobalManager.instance.mGameDB.mNowAvatar.ChId.ToString());
			effect.name = GlobalManager.instance.mGameDB.mNowAvatar.ChId.ToString();
			
			mPowerBall.Add(effect);
		}
		
		
		effect.SetActive(true);
		effect.transform.parent = mMain.mCharacterControl.transform;
		effect.transform.localPosition = new Vector3(0,37,-60);	
		
	}
	
	/// <summary>
	/// Places seven fire effects under mBossPoint at random offsets around the last building, x
	/// within ±50 and y from -1 to 20. It stops early if there is no building.
	/// </summary>
	private void Eff_Spec_FireBlow()
	{
		for(int i=0 ; i<7 ; i++)
		{
			GameObject effect = null;
			
			foreach(GameObject obj in mFire)
			{
				if(!obj.activeSelf)
				{
					effect = obj;
					break;
				}
			}
			
			if(effect == null)
			{
				effect = loadEffectPrefab("Eff_seq_FireBlow");
				
				mFire.Add(effect);
			}
			
			effect.SetActive(true);
			effect.transform.GetChild(0).gameObject.SetActive(true);
			
			effect.transform.parent = mMain.mBossPoint.transform;
			
			if(mMain.mBuildingManager.GetLastBuilding() == null)
			{
				return;
			}
			
			Vector3 vec = mMain.mBuildingManager.GetLastBuilding().transform.localPosition;
			effect.transform.localPosition = new Vector3(vec.x+MTRandom.Range(-50,50),vec.y+MTRandom.Range(-1,20),-25);	
		}
			
	}
	
	/// <summary>
	/// Places a pooled block spark at guard height with a small random x jitter of ±2, scales it 2x
	/// and rotates it -90 degrees, then adds the block particle.
	/// </summary>
	public void Eff_Block(string _name)
	{
		GameObject effect = null;
		
		foreach(GameObject obj in mBlock)
		{
			if(!obj.activeSelf)
			{
				effect = obj;
				break;
			}
		}
		
		if(effect == null)
		{
			effect = loadEffectPrefab("Eff_Block_" + _name);
			
			mBlock.Add(effect);
		}
		
		
		effect.SetActive(true);
		effect.GetComponent<PackedSprite>().PlayAnim(0);
		effect.transform.parent = mMain.mCharacterControl.mSpriteSpot.transform;
		
		effect.transform.localPosition = new Vector3(MTRandom.Range(-2,2),GetGuardHeight(),-20);	
		effect.transform.localScale = new Vector3(2,2,1);	
		effect.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-90));
		
		Eff_BlockParticle();
	}
	
	private void Eff_BlockParticle()
	{
		GameObject effect = null;
		
		foreach(GameObject obj in mBlockParticle)
		{
			if(!obj.activeSelf)
			{
				effect = obj;
				break;
			}
		}
		
		if(effect == null)
		{
			effect = loadEffectPrefab("BlockEffect");
			mBlockParticle.Add(effect);
		}
		
		effect.SetActive(true);
		effect.GetComponent<DeactiveThisTimed>().Reset();
		effect.transform.parent = mMain.mCharacterControl.mSpriteSpot.transform;
		effect.transform.localPosition = new Vector3(0, 0,-18);
	}
	
	
	/// <summary>
	/// Loads from the Resources folder under Prefab/Effect and instantiates a new copy on every
	/// call.
	/// </summary>
	private GameObject loadEffectPrefab(string url)
	{
		GameObject prefab = Resources.Load("Prefab/Effect/" + url) as GameObject;
		GameObject obj = GameObject.Instantiate(prefab) as GameObject;
		
		return obj;
	}
	
	private GameObject loadPrefab(string url)
	{
		GameObject prefab = Resources.Load("Prefab/" + url) as GameObject;
		GameObject obj = GameObject.Instantiate(prefab) as GameObject;
		
		return obj;
	}
	
	/// <summary>
	/// Toggles only direct children, leaving the root and deeper descendants unchanged.
	/// </summary>
	private void SetVisible(GameObject obj, bool type)
	{
		for(int i=0; i<obj.transform.childCount; i++)
		{
			obj.transform.GetChild(i).gameObject.SetActive(type);
		}
	}
}

/// <summary>
/// Keeps one GameObject per name. PushObject uses Dictionary.Add, which throws on a duplicate name,
/// and GetObject returns null for an unknown name.
/// </summary>
public class PoolObject
{
	public Dictionary<string, GameObject> mEffectList = new Dictionary<string, GameObject>();
	
	public PoolObject(){}
	
	public void PushObject(string name, GameObject obj)
	{
		mEffectList.Add(name, obj);
	}
	
	public GameObject GetObject(string name)
	{
		if( mEffectList.ContainsKey(name) == true )
		{
			return mEffectList[name];
		}
		
		return null;
	}
}
