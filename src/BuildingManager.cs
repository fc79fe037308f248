/*
 * Runs the falling stack of floors the player slashes at: it spawns each wave, drops it under
 * growing speed, lands it on the player, applies hit damage and clears destroyed floors. Update
 * spawns a new wave whenever mBuilding is empty, and otherwise moves every floor by mVy, which
 * grows by mWeight each step. Hit damages the bottom of the stack and then calls BuildRemove,
 * which removes dead floors and plays their effects. Reflect and ReflectSmall make mVy negative so
 * the stack moves back up. All of them share mBuilding, mVy, onGround, mFallY and mBossStatus, and
 * boss waves go through the BossStatus states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuildingManager
{
	/// <summary>
	/// Boss-wave phases. This class sets Wait on boss entry, OverReady when the boss's life reaches
	/// zero and Over once it lands, and returns to None after the boss is removed; Ready and Fight
	/// are only read here.
	/// </summary>
	public enum BossStatus
	{
		None,
		Wait,
		Ready,
		Fight,
		Shoot,
		OverReady,
		Over
	}

	/// <summary>
	/// One floor of the stack. Index 0 of mBuilding is the top floor and the last index is the
	/// bottom floor, which is the one hits reach first.
	/// </summary>
	public class Building
	{
		public bool mBoss;

		public int mSelectedBuildingIndex;

		public int mIndex;

		public GameObject mGameObject;

		public PackedSprite mSprite;

		/// <summary>
		/// Remaining hit points. BuildRemove destroys the floor once this is zero or below.
		/// </summary>
		public float mLife;

		/// <summary>
		/// Logical Y of the floor. The transform position is rewritten from it on every move.
		/// </summary>
		public float mY;

		public Floor mFloor;
	}

	private MainLoop mMain;

	/// <summary>
	/// Y of the bottom floor while it falls, or the player's stand height once it lands. The player
	/// code reads it to place itself under the stack.
	/// </summary>
	public float mLastBuildingY = 320f;

	private int mSelectedBuildingIndex;

	public float mWeight;

	/// <summary>
	/// Base height that a new wave spawns above. Hit picks 150, 180 or 320 for the next wave, and
	/// Update uses it as the divisor for the shadow scale.
	/// </summary>
	private float mFallY = 320f;

	/// <summary>
	/// Vertical speed of the stack. A positive value moves floors down, and the negative values set
	/// by Reflect move them up.
	/// </summary>
	private float mVy;

	private float mBounceValue;

	public List<Building> mBuilding = new List<Building>();

	private System.Random mRandom = new System.Random();

	/// <summary>
	/// Count of waves spawned so far. It goes up after each spawn, so the checks in the spawn
	/// branch see the number of waves that came before.
	/// </summary>
	public int mWave;

	/// <summary>
	/// True while the stack rests on the player. While it is true, Update snaps the floors into
	/// place instead of moving them.
	/// </summary>
	private bool onGround;

	private int mBasicLife = 100;

	public int mDestroyFloorCount;

	public bool IsFiberReady;

	/// <summary>
	/// Extra floors allowed per normal wave, capped at 15.
	/// </summary>
	private int addFloorCount;

	private int mMegaSlash;

	private int mNowBossLife;

	private float mBossTime;

	private float mBossDelayTime;

	private float mEnemyTime;

	private float mEnemyTerm = 10f;

	public BossStatus mBossStatus;

	private List<GameObject> mHit = new List<GameObject>();

	private List<GameObject> mHit_Small = new List<GameObject>();

	private List<GameObject> mHitCircle = new List<GameObject>();

	private List<GameObject> mHitSpec = new List<GameObject>();

	private List<GameObject> mStoneDebris = new List<GameObject>();

	private List<GameObject> mExplosionDebris = new List<GameObject>();

	private List<GameObject> mDestroy = new List<GameObject>();

	private SoundControl mExplosion0;

	private SoundControl mExplosion1;

	private SoundControl mExplosion2;

	/// <summary>
	/// Calls each effect once at the origin so the effect pools and prefabs exist before play
	/// starts.
	/// </summary>
	public BuildingManager(MainLoop main)
	{
		this.mMain = main;
		this.mWave = 0;
		this.onGround = false;
		this.mDestroyFloorCount = 0;
		this.Eff_Hit_Spec();
		this.Hitting("_Spec");
		// Both destroy variants share the mDestroy pool, and the "0" instance is still active at
		// this point, so the second call makes a separate "1" instance.
		this.Eff_Destroy("0", Vector3.zero);
		this.Eff_Destroy("1", Vector3.zero);
		this.Eff_StoneDebris_Big(Vector3.zero);
		this.Eff_ExplosionDebris_Big(Vector3.zero);
	}

	/// <summary>
	/// Floors are spaced 25 units apart during any boss phase and 24 units apart otherwise.
	/// Spawning, landing and Reposition all use this spacing.
	/// </summary>
	private float GetFloorHeight()
	{
		if (this.mBossStatus != BossStatus.None)
		{
			return 25f;
		}
		return 24f;
	}

	/// <summary>
	/// Returns the bottom floor's Floor component, or null when the stack is empty.
	/// </summary>
	public Floor GetLastBuilding()
	{
		if (this.mBuilding.Count == 0)
		{
			return null;
		}
		return this.mBuilding[this.mBuilding.Count - 1].mFloor;
	}

	/// <summary>
	/// When the stack is empty, this call picks the next wave type, builds the wave above mFallY
	/// and increments mWave. Otherwise it runs one physics step: the boss fall-out states first,
	/// then free fall, then landing.
	/// </summary>
	public void Update(float fixedTime)
	{
		if (this.mBuilding.Count <= 0)
		{
			// A boss wave starts when the next wave number is a multiple of 10. Example: mWave 9
			// gives (9+1)%10 == 0, so wave 10 is the boss.
			if ((this.mWave + 1) % 10 == 0 && this.mWave != 0 && this.mBossStatus != BossStatus.Ready)
			{
				this.mFallY = 320f;
				this.mSelectedBuildingIndex = 2;
				this.mBossStatus = BossStatus.Wait;
				this.mBossTime = Time.time;
				this.mLastBuildingY = this.mFallY;
				this.mMain.mIngameManager.EnterBoss();
			}
			else if (this.mBossStatus == BossStatus.None)
			{
				// The wave right after a boss (mWave 10, 20, ...) is a bomb wave of 20 floors.
				if (this.mWave % 10 == 0 && this.mWave != 0)
				{
					this.mSelectedBuildingIndex = 1;
				}
				else
				{
					this.mSelectedBuildingIndex = 0;
					// At mWave 12, 22 and so on, this sets the rule timer and puts the fiber state
					// in Ready.
					if (this.mWave % 10 == 2 && this.mWave > 10)
					{
						this.mMain.mRuleManager.mStartTime = Time.time;
						this.mMain.mFiberStatus = MainLoop.FiberStatus.Ready;
					}
				}
			}
			// If neither branch above ran, for example during a non-None boss phase,
			// mSelectedBuildingIndex keeps its previous value and that wave type is spawned again.
			if (this.mSelectedBuildingIndex == 0)
			{
				// addFloorCount grows by one for each normal wave spawned at a game level whose
				// (level-1)%8 is 1, such as 2, 10 or 18.
				int levelCycle = (GameManager.mGameLevel - 1) % 8;
				if (levelCycle == 1)
				{
					this.addFloorCount++;
				}
				if (this.addFloorCount >= 15)
				{
					this.addFloorCount = 15;
				}
				// System.Random.Next excludes its upper bound. With addFloorCount 3 this gives 2
				// to 7 floors, and at the cap of 15 it gives 2 to 19.
				int floorCount = this.mRandom.Next(2, 5 + this.addFloorCount);
				// Floor variety grows every three waves, up to prefab index 9. Example: wave 12
				// gives maxPrefab 4, so prefabs B0 to B4 can appear. prefab keeps its last value
				// between iterations, but it is redrawn whenever maxPrefab > 0.
				int maxPrefab = this.mWave / 3;
				int prefab = 0;
				maxPrefab = ((maxPrefab <= 9) ? maxPrefab : 9);
				for (int i = 0; i < floorCount; i++)
				{
					Building building = new Building();
					building.mSelectedBuildingIndex = this.mSelectedBuildingIndex;
					if (maxPrefab > 0)
					{
						prefab = MTRandom.Range(0, maxPrefab + 1);
					}
					building.mIndex = prefab;
					building.mGameObject = this.loadPrefab("Building/B" + prefab);
					building.mGameObject.transform.parent = this.mMain.mBossPoint;
					building.mFloor = building.mGameObject.GetComponent<Floor>();
					building.mSprite = building.mFloor.mSprite;
					building.mLife = building.mFloor.mLife;
					this.mBuilding.Add(building);
				}
				// Sorts by life in descending order, so the toughest floors sit on top and the
				// weakest at the bottom, where hits land first.
				this.mBuilding.Sort((buildingX, buildingY) => (int)(buildingY.mLife - buildingX.mLife));
				// Stacks the floors upward from mFallY. Example: three floors, 24-unit spacing and
				// mFallY 320 give floorHeight 72, so the floors start at Y 392, 368 and 344.
				float floorHeight = this.mBuilding.Count * this.GetFloorHeight();
				for (int j = 0; j < this.mBuilding.Count; j++)
				{
					this.mBuilding[j].mY = this.mFallY + floorHeight - j * this.GetFloorHeight();
					this.mBuilding[j].mGameObject.transform.position = new Vector3(320f, this.mBuilding[j].mY, -5f);
				}
				this.mVy = 0f;
				// Fall acceleration rises every four waves through integer division. Example:
				// mWave 8 gives 0.015 + 2*0.0042 = 0.0234.
				this.mWeight = 0.015f + (this.mWave / 4) * 0.0042f;
			}
			else if (this.mSelectedBuildingIndex == 1)
			{
				for (int i = 0; i < 20; i++)
				{
					Building building = new Building();
					building.mSelectedBuildingIndex = this.mSelectedBuildingIndex;
					building.mIndex = i;
					building.mGameObject = this.loadPrefab("Building/B_Bomb");
					building.mGameObject.transform.parent = this.mMain.mBossPoint;
					building.mFloor = building.mGameObject.GetComponent<Floor>();
					building.mSprite = building.mFloor.mSprite;
					building.mLife = building.mFloor.mLife;
					this.mBuilding.Add(building);
				}
				float floorHeight = this.mBuilding.Count * this.GetFloorHeight();
				for (int j = 0; j < this.mBuilding.Count; j++)
				{
					this.mBuilding[j].mY = this.mFallY + floorHeight - j * this.GetFloorHeight();
					this.mBuilding[j].mGameObject.transform.position = new Vector3(320f, this.mBuilding[j].mY, -5f);
				}
				this.mVy = 0f;
				this.mWeight = 0.015f + (this.mWave / 4) * 0.005f;
			}
			else if (this.mSelectedBuildingIndex == 2)
			{
				// A boss wave is a single floor taken from the boss manager. Its life comes from
				// the boss manager, not from the Floor component.
				for (int i = 0; i < 1; i++)
				{
					Building building = new Building();
					building.mBoss = true;
					building.mSelectedBuildingIndex = this.mSelectedBuildingIndex;
					building.mIndex = i;
					building.mGameObject = this.mMain.mIngameManager.mBossManager.GetBoss(i);
					building.mGameObject.transform.parent = this.mMain.mBossPoint;
					building.mSprite = building.mGameObject.GetComponent<PackedSprite>();
					building.mFloor = building.mGameObject.GetComponent<Floor>();
					building.mLife = this.mMain.mIngameManager.mBossManager.GetLife();
					this.mBuilding.Add(building);
				}
				float floorHeight = this.mBuilding.Count * this.GetFloorHeight();
				for (int j = 0; j < this.mBuilding.Count; j++)
				{
					this.mBuilding[j].mY = this.mFallY + floorHeight - j * this.GetFloorHeight();
					this.mBuilding[j].mGameObject.transform.position = new Vector3(320f, this.mBuilding[j].mY, -5f);
				}
				this.mWeight = 0.0035f;
				this.mVy = 0f;
			}
			// Incremented after the spawn, so the wave checks above used the earlier count.
			this.mWave++;
			this.mMain.mIngameManager.mMyGage.SetWave(this.mWave);
		}
		else
		{
			// Once the boss dies, Hit slows time to 0.2. This state waits 0.6 units of game time,
			// restores normal speed and lets the boss fall behind the scene at z 90.
			if (this.mBossStatus == BossStatus.OverReady)
			{
				if (Time.time - this.mBossDelayTime < 0.6)
				{
					return;
				}
				Time.timeScale = 1f;
				for (int i = 0; i < this.mBuilding.Count; i++)
				{
					this.mBuilding[i].mY -= this.mVy * fixedTime;
					this.mBuilding[i].mGameObject.transform.position = new Vector3(320f, this.mBuilding[i].mY, 90f);
				}
				// When the boss's bottom edge passes the player's stand height, the death flame
				// turns on, the scene shakes and the phase moves to Over.
				if (this.mBuilding[this.mBuilding.Count - 1].mY < this.mMain.mPlayer.mCharacterStandPosY)
				{
					this.mMain.mIngameManager.mBossDeadFlame.SetActive(true);
					iTween.ShakePosition(this.mMain.mBossPoint.gameObject, iTween.Hash("amount", new Vector3(2.2f, 2.2f, 0f), "time", 1f));
					this.mBossStatus = BossStatus.Over;
				}
				this.mVy += this.mWeight * fixedTime;
				return;
			}
			// Keeps dropping the dead boss. Its life was set to zero in Hit, so the BuildRemove
			// below clears it, and the boss timer is released.
			if (this.mBossStatus == BossStatus.Over)
			{
				for (int i = 0; i < this.mBuilding.Count; i++)
				{
					this.mBuilding[i].mY -= this.mVy * fixedTime;
					this.mBuilding[i].mGameObject.transform.position = new Vector3(320f, this.mBuilding[i].mY, 90f);
				}
				if (this.mBuilding[0].mY < 5f)
				{
					this.mMain.mIngameManager.mBossDeadFlame.SetActive(false);
					this.BuildRemove();
					this.mBossStatus = BossStatus.None;
					this.mMain.mIngameManager.ReleaseBossTime();
				}
				this.mVy += this.mWeight * fixedTime;
				return;
			}
			// Free fall. Each floor moves down by mVy*fixedTime, and the first floor to drop below
			// the player's stand height ends the fall.
			if (!this.onGround)
			{
				for (int i = 0; i < this.mBuilding.Count; i++)
				{
					this.mBuilding[i].mY -= this.mVy * fixedTime;
					this.mBuilding[i].mGameObject.transform.position = new Vector3(320f, this.mBuilding[i].mY, -20f);
					// The landing costs the player one life and, outside boss phases, resets the
					// combo. The break skips the remaining floors, but the onGround block below
					// repositions all of them in this same call.
					if (this.mBuilding[i].mY < this.mMain.mPlayer.mCharacterStandPosY)
					{
						this.onGround = true;
						this.mLastBuildingY = this.mMain.mPlayer.mCharacterStandPosY;
						if (this.mBossStatus != BossStatus.OverReady)
						{
							this.mMain.Eff_Sound("BuildingCrash");
							this.mMain.mPlayer.DecreaseLife();
							if (this.mBossStatus == BossStatus.None)
							{
								GameManager.mCombo = 0;
							}
						}
						break;
					}
					// After the loop this holds the Y of the last floor moved, which is the bottom
					// floor unless the loop broke early.
					this.mLastBuildingY = (int)this.mBuilding[i].mY;
					// The shadow widens as the stack comes down. Example: a bottom floor at Y 160
					// with mFallY 320 gives 160/320*425 = 212.5.
					this.mMain.mBuildShadow.localScale = new Vector3(this.mLastBuildingY / this.mFallY * 425f, 5f, 1f);
					if (this.mMain.mTutoManager.IsTutorialMode && this.mBuilding[i].mY < this.mMain.mPlayer.mCharacterStandPosY + 70f && this.mWave == 2)
					{
						if (this.mMain.mTutoManager.mStep != TutorialManager.TutoStep.B)
						{
							this.mMain.mTutoManager.SetTuto(TutorialManager.TutoStep.B);
						}
					}
					else if (this.mMain.mTutoManager.IsTutorialMode && this.mBuilding[i].mY < this.mMain.mPlayer.mCharacterStandPosY + 70f && this.mWave == 4 && this.mMain.mTutoManager.mStep != TutorialManager.TutoStep.S)
					{
						this.mMain.mTutoManager.SetTuto(TutorialManager.TutoStep.S);
					}
				}
				if (this.mMain.mTutoManager.IsTutorialMode && this.mWave == 2)
				{
					this.mMain.mTutorial.SetJump();
				}
			}
			// Rests the stack on the player, with the last index at the stand height. Example:
			// three floors with 24-unit spacing sit at stand+48, stand+24 and stand.
			if (this.onGround)
			{
				for (int i = 0; i < this.mBuilding.Count; i++)
				{
					this.mBuilding[i].mY = this.mMain.mPlayer.mCharacterStandPosY + this.mBuilding.Count * this.GetFloorHeight() - (i + 1) * this.GetFloorHeight();
					this.mBuilding[i].mGameObject.transform.position = new Vector3(320f, this.mBuilding[i].mY, -5f);
				}
			}
			else
			{
				// Gravity only builds up while the stack is in the air.
				this.mVy += this.mWeight * fixedTime;
			}
		}
	}

	/// <summary>
	/// Resolves one slash against the stack. diff is compared with the critical distance, and
	/// isspec marks a special attack, which skips most sounds and text and adds 300 damage. Any
	/// OverReady hit is ignored.
	/// </summary>
	public void Hit(float diff, bool isspec)
	{
		if (this.mBossStatus == BossStatus.OverReady)
		{
			return;
		}
		if (this.mBuilding.Count > 0)
		{
			// Boss branch. Every floor plays its hit animation, but damage goes only to the last
			// entry.
			if (this.mBuilding[0].mBoss)
			{
				float damage = 0f;
				if (this.mBuilding[0].mFloor.IsDead)
				{
					return;
				}
				foreach (Building current in this.mBuilding)
				{
					current.mFloor.Hit();
					current.mSprite.PlayAnim(0);
				}
				this.Eff_Hit_Spec();
				if (!isspec)
				{
					GlobalManager.instance.Eff_Sound("Action/" + this.mMain.mGameDB.mNowAvatar.ChId + "_Slash" + MTRandom.Range(0, 5));
					GlobalManager.instance.Eff_Sound("Action/" + this.mMain.mGameDB.mNowAvatar.ChId + "_SlashVoice" + MTRandom.Range(0, 8));
				}
				damage = this.mMain.mPlayer.GetDamage();
				if (!isspec)
				{
					this.Hitting("_Spec");
					this.Eff_Hit("tiny", this.mBuilding[this.mBuilding.Count - 1].mGameObject);
					this.HitEffect("HitNumbers", damage.ToString(), this.mBuilding.Count - 1, false, this.mBuilding[this.mBuilding.Count - 1].mGameObject.transform.localPosition, "NormalTxt");
					this.mBuilding[this.mBuilding.Count - 1].mLife -= damage;
				}
				else
				{
					// A special attack deals normal damage plus 300.
					this.mBuilding[this.mBuilding.Count - 1].mLife -= damage + 300f;
				}
				this.mMain.mIngameManager.mBossManager.DemageBoss();
				// The boss's death zeroes all lives, slows time and bounces either the player or
				// the stack, then starts the OverReady fall-out.
				if (this.mBuilding[this.mBuilding.Count - 1].mLife <= 0f)
				{
					GlobalManager.instance.mGameDB.mDestroyFloor++;
					for (int i = 0; i < this.mBuilding.Count; i++)
					{
						this.mBuilding[i].mLife = 0f;
					}
					Time.timeScale = 0.2f;
					if (this.mMain.mPlayer.mAir)
					{
						// An airborne player is placed just under the stack's bottom using the
						// head-in-building height, and its vertical speed drops by 2.5.
						this.mMain.mPlayer.mY = this.mMain.mBuildingManager.mLastBuildingY - this.mMain.mPlayer.GetHeadinBuildHeight();
						this.mMain.mPlayer.mVy -= 2.5f;
					}
					else
					{
						this.Reflect(0f);
					}
					this.mBossStatus = BossStatus.OverReady;
					iTween.ShakePosition(this.mMain.mBossPoint.gameObject, iTween.Hash("amount", new Vector3(2.2f, 2.2f, 0f), "delay", 0.2f, "time", 0.4f));
					this.mBossDelayTime = Time.time;
					// Returns before BuildRemove so the boss stays in the list until the Over
					// state lands it and removes it.
					return;
				}
			}
			else
			{
				if (this.mMain.mTutorial.mStatus == Tutorial.Status.Block)
				{
					return;
				}
				// Each penetration level hits the next floor up. Depth 1 is the bottom floor and
				// depth 2 the one above it, and the loop stops when the stack has fewer floors
				// than the depth.
				for (int j = 0; j < this.mMain.mPlayer.mPenetration; j++)
				{
					float damage = 0f;
					int depth = j + 1;
					float penetrationRate = 1f;
					if (j > 0)
					{
						penetrationRate = this.mMain.mPlayer.GetPenerationRate();
					}
					if (depth > this.mBuilding.Count)
					{
						break;
					}
					// Meeting a floor already marked dead ends the whole hit, which also skips
					// BuildRemove and the onGround reset.
					if (this.mBuilding[this.mBuilding.Count - depth].mFloor.IsDead)
					{
						return;
					}
					this.mBuilding[this.mBuilding.Count - depth].mFloor.Hit();
					this.mBuilding[this.mBuilding.Count - depth].mSprite.PlayAnim(0);
					// A hit closer than the critical distance deals critical damage, truncated to
					// an integer. Example: 10 damage at rate 1.5 gives 15.
					if (diff < this.mMain.mPlayer.GetCriticalDistance())
					{
						GlobalManager.instance.mGameDB.mCritical++;
						damage = (int)(this.mMain.mPlayer.GetDamage() * this.mMain.mPlayer.GetCriticalRate());
						// Within 3 units, and only in the air or on a special attack, the critical
						// becomes a MegaSlash.
						if (diff <= 3f && (this.mMain.mPlayer.mAir || isspec))
						{
							this.mMain.mPlayer.mComboStatus = Player.ComboStatus.MegaSlash;
							if (!isspec)
							{
								GlobalManager.instance.Eff_Sound("Action/" + this.mMain.mGameDB.mNowAvatar.ChId + "_MegaSlash0");
								GlobalManager.instance.Eff_Sound("Action/" + this.mMain.mGameDB.mNowAvatar.ChId + "_MegaSlashVoice" + MTRandom.Range(0, 2));
								this.Eff_Hit_Spec();
								this.mMain.mIngameManager.mTimeZone.SetAddTime(2, 50, true);
								// Text and number popups always appear at the bottom floor's
								// position, whatever the depth.
								this.HitEffect("HitText", "MegaSlash!!", this.mBuilding.Count - 1, false, this.mBuilding[this.mBuilding.Count - 1].mGameObject.transform.localPosition, "MegaSlash");
								this.HitEffect("HitNumbers", damage.ToString(), this.mBuilding.Count - 1, false, this.mBuilding[this.mBuilding.Count - 1].mGameObject.transform.localPosition, "MegaSlashTxt");
							}
						}
						else
						{
							this.mMain.mPlayer.mComboStatus = Player.ComboStatus.Slash;
							if (!isspec)
							{
								GlobalManager.instance.Eff_Sound("Action/" + this.mMain.mGameDB.mNowAvatar.ChId + "_Slash" + MTRandom.Range(0, 5));
								this.Hitting("_Spec");
								this.HitEffect("HitText", "Critical!", this.mBuilding.Count - 1, false, this.mBuilding[this.mBuilding.Count - 1].mGameObject.transform.localPosition, "Critical");
								this.HitEffect("HitNumbers", damage.ToString(), this.mBuilding.Count - 1, false, this.mBuilding[this.mBuilding.Count - 1].mGameObject.transform.localPosition, "CriticalTxt");
							}
						}
					}
					else
					{
						this.mMain.mPlayer.mComboStatus = Player.ComboStatus.Default;
						damage = this.mMain.mPlayer.GetDamage();
						if (!isspec)
						{
							this.HitEffect("HitNumbers", damage.ToString(), this.mBuilding.Count - 1, false, this.mBuilding[this.mBuilding.Count - 1].mGameObject.transform.localPosition, "NormalTxt");
							this.Hitting(string.Empty);
						}
					}
					if (!isspec)
					{
						this.Eff_Circle();
						this.Eff_Hit("tiny", this.mBuilding[this.mBuilding.Count - depth].mGameObject);
						GlobalManager.instance.Eff_Sound("Action/" + this.mMain.mGameDB.mNowAvatar.ChId + "_Ting");
						GlobalManager.instance.Eff_Sound("Action/" + this.mMain.mGameDB.mNowAvatar.ChId + "_SlashVoice" + MTRandom.Range(0, 8));
						this.mBuilding[this.mBuilding.Count - depth].mLife -= damage;
					}
					else
					{
						this.mBuilding[this.mBuilding.Count - depth].mLife -= damage + 300f;
					}
					// Every hit floor gets a crack mark, even when the damage did not kill it.
					this.mBuilding[this.mBuilding.Count - depth].mFloor.MakeCrack();
				}
			}
			// Dead floors are removed before the empty-stack check, so a wave that was just
			// cleared sets up the next fall height.
			this.BuildRemove();
			if (this.mBuilding.Count <= 0)
			{
				if (this.mMain.mTutoManager.IsTutorialMode && this.mWave == 0)
				{
					this.mMain.mTutoManager.SetTuto(TutorialManager.TutoStep.A);
				}
				else if (this.mMain.mTutoManager.IsTutorialMode && this.mWave == 2)
				{
					this.mMain.mTutoManager.SetTuto(TutorialManager.TutoStep.Y);
				}
				// The next wave drops from 150 when the player is grounded and neither the player
				// nor the game is in a special attack; from 180 during the tutorial jump state;
				// and from 320 otherwise.
				if (!this.mMain.mPlayer.mAir && !this.mMain.mPlayer.mSpecialing && !this.mMain.IsSpecialing && this.mMain.mTutorial.mStatus != Tutorial.Status.Jump)
				{
					this.mFallY = 150f;
				}
				else if (this.mMain.mTutorial.mStatus == Tutorial.Status.Jump)
				{
					this.mFallY = 180f;
				}
				else
				{
					this.mFallY = 320f;
				}
				if (GlobalManager.instance != null)
				{
					GlobalManager.instance.mGameDB.mMaxCombo = Mathf.Max(GameManager.mCombo, GlobalManager.instance.mGameDB.mMaxCombo);
				}
			}
			// Any hit lifts the stack off the player. If it was resting, its speed starts again
			// from zero, so it falls from where it is unless Reflect sets an upward speed.
			if (this.onGround)
			{
				this.mVy = 0f;
			}
			this.onGround = false;
		}
	}

	/// <summary>
	/// Spawns a hit sequence effect beside the character: on the left at x about -17 for left
	/// slashes, otherwise on the right at about +17. It is not pooled.
	/// </summary>
	private void Hitting(string name)
	{
		GameObject gameObject = this.mMain.Eff_Prefab("Effect/Eff_seq_Hitting" + name, this.mMain.mEffectPoint.transform, true, "Effect/Eff_seq_Hitting" + name);
		if (this.mMain.mCharacterControl.mStatus == CharacterControl.Status.L_Slash || this.mMain.mCharacterControl.mStatus == CharacterControl.Status.L_JumpSlash)
		{
			gameObject.transform.localPosition = new Vector3(-17 + MTRandom.Range(-2, 2), 43f + MTRandom.Range(-1f, 2f), -7f);
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(17 + MTRandom.Range(-2, 2), 43f + MTRandom.Range(-1f, 2f), -7f);
		}
		gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
	}

	/// <summary>
	/// Activates or deactivates the object and its direct children and restarts each child's
	/// animation. Every direct child is assumed to carry a PackedSprite.
	/// </summary>
	private void SetVisible(GameObject obj, bool type)
	{
		obj.SetActive(type);
		for (int i = 0; i < obj.transform.childCount; i++)
		{
			obj.transform.GetChild(i).gameObject.SetActive(type);
			obj.transform.GetChild(i).gameObject.GetComponent<PackedSprite>().PlayAnim(0);
		}
	}

	private void Eff_Circle()
	{
		GameObject gameObject = this.mMain.Eff_Prefab("Effect/Eff_seq_SlashCircle", this.mMain.mCharacterControl.mSpriteSpot.transform, true, "Effect/Eff_seq_SlashCircle");
		gameObject.transform.localPosition = new Vector3(-2f, MTRandom.Range(19, 23), -5f);
		float scale = MTRandom.Range(0.59f, 1.2f);
		gameObject.transform.localScale = new Vector3(-scale, scale, 1f);
	}

	/// <summary>
	/// Reuses the first inactive pooled instance, or creates one and adds it to the pool. The name
	/// only picks the prefab when a new instance is made.
	/// </summary>
	private void Eff_Hit(string name, GameObject point)
	{
		GameObject gameObject = null;
		foreach (GameObject effect in this.mHit)
		{
			if (!effect.activeSelf)
			{
				gameObject = effect;
				break;
			}
		}
		if (gameObject == null)
		{
			gameObject = this.loadEffectPrefab("Eff_Hit_" + name);
			this.mHit.Add(gameObject);
		}
		gameObject.SetActive(true);
		gameObject.GetComponent<PackedSprite>().PlayAnim(0);
		gameObject.transform.parent = this.mMain.mCharacterControl.transform;
		// x comes from mPos cast to int. Values 0, 1 and 2 give offsets -25, 0 and 25.
		gameObject.transform.localPosition = new Vector3(((int)this.mMain.mPos - 1) * 25, this.mMain.mPlayer.mCharacterHeadToEndY + 2f, -5f);
		float scale = MTRandom.Range(1f, 2f);
		gameObject.transform.localScale = new Vector3(scale, scale, 1f);
	}

	/// <summary>
	/// Same pooling as Eff_Hit for the small hit effect, and skipped entirely during a special.
	/// </summary>
	private void Eff_Hit_small(GameObject point)
	{
		if (this.mMain.IsSpecialing)
		{
			return;
		}
		GameObject gameObject = null;
		foreach (GameObject effect in this.mHit_Small)
		{
			if (!effect.activeSelf)
			{
				gameObject = effect;
				break;
			}
		}
		if (gameObject == null)
		{
			gameObject = this.loadEffectPrefab("Eff_Hit_small");
			this.mHit_Small.Add(gameObject);
		}
		gameObject.SetActive(true);
		gameObject.GetComponent<PackedSprite>().PlayAnim(0);
		gameObject.transform.parent = this.mMain.mCharacterControl.transform;
		gameObject.transform.localPosition = new Vector3(MTRandom.Range(-1, 1), this.mMain.mPlayer.mCharacterHeadToEndY + 2f, -5f);
		float scale = MTRandom.Range(1.5f, 2.5f);
		gameObject.transform.localScale = new Vector3(scale, scale, 1f);
	}

	/// <summary>
	/// Pooled circle effect at a fixed offset above the character, with a random scale.
	/// </summary>
	private void Eff_Hit_Circle(GameObject point)
	{
		GameObject gameObject = null;
		foreach (GameObject effect in this.mHitCircle)
		{
			if (!effect.activeSelf)
			{
				gameObject = effect;
				break;
			}
		}
		if (gameObject == null)
		{
			gameObject = this.loadEffectPrefab("Eff_seq_Hit_Circle");
			this.mHitCircle.Add(gameObject);
		}
		gameObject.SetActive(true);
		gameObject.GetComponent<PackedSprite>().PlayAnim(0);
		gameObject.transform.parent = this.mMain.mCharacterControl.transform;
		gameObject.transform.localPosition = new Vector3(0f, 34f, -20f);
		float scale = MTRandom.Range(0.5f, 1.2f);
		gameObject.transform.localScale = new Vector3(scale, scale, 1f);
	}

	/// <summary>
	/// Pooled special hit effect, skipped during a special. Unlike the debris effects, it has no
	/// timed reset.
	/// </summary>
	private void Eff_Hit_Spec()
	{
		if (this.mMain.IsSpecialing)
		{
			return;
		}
		GameObject gameObject = null;
		foreach (GameObject effect in this.mHitSpec)
		{
			if (!effect.activeSelf)
			{
				gameObject = effect;
				break;
			}
		}
		if (gameObject == null)
		{
			gameObject = this.loadEffectPrefab("Eff_Hit_Spec");
			this.mHitSpec.Add(gameObject);
		}
		gameObject.SetActive(true);
		gameObject.GetComponent<PackedSprite>().PlayAnim(0);
		gameObject.transform.parent = this.mMain.mCharacterControl.mSpriteSpot.transform;
		gameObject.transform.localPosition = new Vector3(20 + MTRandom.Range(-3, 3), 38f + MTRandom.Range(-3f, 3f), -5f);
	}

	/// <summary>
	/// Handles every floor with life at or below zero: stats, the Dead call, a gem, sound, effects,
	/// combo (outside boss phases), score and friend-gauge damage except during Fight. Removal
	/// happens after the loop, so list indexes don't shift while it runs.
	/// </summary>
	private void BuildRemove()
	{
		for (int i = 0; i < this.mBuilding.Count; i++)
		{
			if (this.mBuilding[i].mLife <= 0f)
			{
				GlobalManager.instance.mGameDB.mDestroyFloor++;
				this.mBuilding[i].mFloor.Dead(this.mMain.mPlayer.mAttackStatus);
				this.mDestroyFloorCount++;
				int explosion = MTRandom.Range(0, 3);
				this.mMain.mIngameManager.Gem(this.mBuilding[i].mGameObject.transform);
				this.mMain.Eff_Sound("Explosion" + explosion);
				this.Eff_Destroy(MTRandom.Range(0, 1).ToString(), this.mBuilding[i].mGameObject.transform.localPosition);
				this.Eff_StoneDebris_Big(this.mBuilding[i].mGameObject.transform.localPosition);
				this.Eff_ExplosionDebris_Big(this.mBuilding[i].mGameObject.transform.localPosition);
				if (this.mBossStatus == BossStatus.None)
				{
					GameManager.mCombo++;
					this.mMain.mSlashLineAnim.StartAnim(GameManager.mCombo);
				}
				this.mMain.mIngameManager.mMyGage.SetScore();
				if (this.mBossStatus != BossStatus.Fight)
				{
					this.mMain.mIngameManager.mFriendGage.SetDamage();
				}
			}
		}
		// The same life <= 0 test as above, so exactly the floors handled in the loop are removed.
		this.mBuilding.RemoveAll(building => building.mLife <= 0f);
	}

	/// <summary>
	/// Pooled debris effect placed at the floor's position, with its timed deactivation reset so it
	/// can be reused after it expires.
	/// </summary>
	public void Eff_StoneDebris_Big(Vector3 pos)
	{
		GameObject gameObject = null;
		foreach (GameObject effect in this.mStoneDebris)
		{
			if (!effect.activeSelf)
			{
				gameObject = effect;
				break;
			}
		}
		if (gameObject == null)
		{
			gameObject = this.loadEffectPrefab("Eff_ptr_StoneDebris_Big");
			this.mStoneDebris.Add(gameObject);
		}
		gameObject.SetActive(true);
		gameObject.GetComponent<DeactiveThisTimed>().Reset();
		gameObject.transform.parent = this.mMain.mBossPoint.transform;
		gameObject.transform.localPosition = new Vector3(pos.x + MTRandom.Range(-5, 5), pos.y + 10f, -30f);
	}

	public void Eff_ExplosionDebris_Big(Vector3 pos)
	{
		GameObject gameObject = null;
		foreach (GameObject effect in this.mExplosionDebris)
		{
			if (!effect.activeSelf)
			{
				gameObject = effect;
				break;
			}
		}
		if (gameObject == null)
		{
			gameObject = this.loadEffectPrefab("Eff_ptr_ExplosionDebris_Big");
			this.mExplosionDebris.Add(gameObject);
		}
		gameObject.SetActive(true);
		gameObject.GetComponent<DeactiveThisTimed>().Reset();
		gameObject.transform.parent = this.mMain.mBossPoint.transform;
		gameObject.transform.localPosition = new Vector3(pos.x + MTRandom.Range(-5, 5), pos.y + 10f, -30f);
	}

	/// <summary>
	/// Shares one pool across both destroy variants, so a reused instance may be either variant
	/// whatever name is passed. SetVisible wakes its children too.
	/// </summary>
	public void Eff_Destroy(string name, Vector3 pos)
	{
		GameObject gameObject = null;
		foreach (GameObject effect in this.mDestroy)
		{
			if (!effect.activeSelf)
			{
				gameObject = effect;
				break;
			}
		}
		if (gameObject == null)
		{
			gameObject = this.loadEffectPrefab("Eff_FloorDestroy" + name);
			this.mDestroy.Add(gameObject);
		}
		this.SetVisible(gameObject, true);
		gameObject.GetComponent<DeactiveThisTimed>().Reset();
		gameObject.transform.parent = this.mMain.mBossPoint.transform;
		gameObject.transform.localPosition = new Vector3(pos.x, pos.y + 15f, -24f);
		float scale = MTRandom.Range(1.5f, 1.65f);
		gameObject.transform.localScale = new Vector3(scale, scale, 1f);
	}

	private void setPoint(float point, int idx, Vector3 pos)
	{
	}

	/// <summary>
	/// Creates a popup each time, without pooling. MegaSlash types are gold at scale 2, Critical
	/// types are red at scale 1.8, and any other type is yellow at scale 1.3 while damage-up is
	/// active.
	/// </summary>
	private void HitEffect(string prefab, string txt, int idx, bool isbonus, Vector3 pos, string type)
	{
		GameObject gameObject = this.loadEffectPrefab(prefab);
		HitControl hitControl = gameObject.GetComponentInChildren<HitControl>();
		Color color = Color.white;
		if (type == "Critical" || type == "CriticalTxt" || type == "MegaSlashTxt" || type == "MegaSlash")
		{
			if (type == "MegaSlash" || type == "MegaSlashTxt")
			{
				color = new Color32(255, 219, 0, 255);
				gameObject.transform.localScale = new Vector3(2f, 2f, 1f);
			}
			else
			{
				color = new Color32(255, 0, 0, 255);
				gameObject.transform.localScale = new Vector3(1.8f, 1.8f, 1f);
			}
		}
		else if (GameManager.IsDamageUp)
		{
			color = new Color32(255, 230, 0, 255);
			gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
		}
		else if (txt == "NormalTxt")
		{
			color = new Color32(255, 255, 255, 255);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		hitControl.SetHitText(txt);
		hitControl.SetHitColor(color);
		gameObject.transform.parent = this.mMain.mBossPoint;
		float x = UnityEngine.Random.Range(-7f, 7f);
		float rise = 0f;
		// Popups never sit below Y 60. Example: pos.y 40 becomes 60.
		float y = (pos.y >= 60f) ? pos.y : 60f;
		int z = 0;
		if (type == "CriticalTxt" || type == "MegaSlashTxt")
		{
			z = -10;
			rise = UnityEngine.Random.Range(5f, 8f);
		}
		else
		{
			z = 0;
			rise = UnityEngine.Random.Range(0f, 5f);
		}
		// Pushes the popup 2 units further from the center on whichever side the random offset
		// picked. Example: x -3 gives pos.x - 5.
		if (x < 0f)
		{
			gameObject.transform.localPosition = new Vector3(pos.x + x - 2f, y + rise, -50f + z);
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(pos.x + x + 2f, y + rise, -50f + z);
		}
	}

	/// <summary>
	/// Rests the stack on top of the player's guard height instead of the stand height. It does not
	/// change onGround or mVy.
	/// </summary>
	public void Reposition()
	{
		for (int i = 0; i < this.mBuilding.Count; i++)
		{
			this.mBuilding[i].mY = this.mMain.mPlayer.GetGuardHeight() + this.mMain.mPlayer.mCharacterStandPosY + this.mBuilding.Count * this.GetFloorHeight() - (i + 1) * this.GetFloorHeight();
			this.mBuilding[i].mGameObject.transform.position = new Vector3(320f, this.mBuilding[i].mY, -20f);
		}
	}

	/// <summary>
	/// Sends the stack upward with speed -bounce plus ratio, so a positive ratio weakens the push.
	/// It also clears onGround, so Update lets the stack fly freely again.
	/// </summary>
	public void Reflect(float ratio)
	{
		this.onGround = false;
		if (this.mBuilding.Count >= 1 && this.mBuilding[0].mBoss)
		{
			if (this.mBossStatus == BossStatus.OverReady)
			{
				this.mVy = -0.3f + ratio;
			}
			else
			{
				this.mVy = -1.7f + ratio;
			}
		}
		else
		{
			if (!this.mMain.mPlayer.mAir && this.mBossStatus == BossStatus.None)
			{
				GameManager.mCombo = 0;
			}
			// A player at or below head-hit height pushes harder. Example: at wave 8 the bounce is
			// 0.53, against 0.518 higher up.
			float bounce;
			if (this.mMain.mPlayer.mY <= this.mMain.mPlayer.mCharacterStandPosY + this.mMain.mPlayer.GetHeadHitHeight())
			{
				bounce = 0.5f + (this.mWave / 4) * 0.015f;
			}
			else
			{
				bounce = 0.5f + (this.mWave / 4) * 0.009f;
			}
			this.mVy = -bounce + ratio;
		}
	}

	/// <summary>
	/// A smaller push that leaves onGround unchanged. It reads mBuilding[0], so the stack must not
	/// be empty. Example: wave 12 gives -0.103.
	/// </summary>
	public void ReflectSmall()
	{
		if (this.mBuilding[0].mBoss)
		{
			if (this.mBossStatus == BossStatus.OverReady)
			{
				this.mVy = -0.2f;
			}
			else
			{
				this.mVy = -0.5f;
			}
		}
		else
		{
			float bounce = 0.1f + (this.mWave / 4) * 0.001f;
			this.mVy = -bounce;
		}
	}

	/// <summary>
	/// Loads the prefab from Resources under "Prefab/" and returns a new instance of it.
	/// </summary>
	private GameObject loadPrefab(string url)
	{
		return UnityEngine.Object.Instantiate(Resources.Load("Prefab/" + url) as GameObject) as GameObject;
	}

	private GameObject loadEffectPrefab(string url)
	{
		return UnityEngine.Object.Instantiate(Resources.Load("Prefab/Effect/" + url) as GameObject) as GameObject;
	}
}
