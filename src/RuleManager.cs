// RuleManager.cs	//
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs a timed wave cycle that is measured from mStartTime and advances only when something
/// outside this class calls UpdateFrame. Check waits mCheckTime seconds and then picks lanes.
/// Alert, at mCheckTime+2, lights the lane warnings and spawns enemies. Make, at mCheckTime+3 (or
/// +7 during a fiber wave), clears the warnings, resets the clock and returns to Check.
/// </summary>
public class RuleManager : MonoBehaviour {
	public MainLoop mMain;
	
	/// <summary>
	/// Indexed by lane number 0 to 2, and indexes 0, 1 and 2 are switched off directly, so at least
	/// three warning objects must be assigned.
	/// </summary>
	public GameObject[] mRedAlert;

	public enum Status{
		Check=0,
		Alert,
		Make
	}

	public enum Difficult{
		None=0,
		Easy,
		Normal,
		Hard,
		Expert,
		Dead
	}

	List<int> mTmpPos = new List<int>();
	/// <summary>
	/// Lanes chosen for the current wave; Alert spawns one enemy pass per entry, so a repeated lane
	/// spawns again.
	/// </summary>
	List<int> mRealPos = new List<int>();

	public float mStartTime=0;
	public Status mStatus;
	public Difficult mDifficult;
	private float mEnemyTime = 10f;
	private float mEnemyTerm = 10f;

	/// <summary>
	/// Each formation is five lane indices in the range 0 to 2, read cyclically during a fiber
	/// wave.
	/// </summary>
	int[] mRandomFormation0 = new int[]{0,1,2,1,0};
	int[] mRandomFormation1 = new int[]{0,2,0,1,2};
	int[] mRandomFormation2 = new int[]{0,1,0,1,0};
	int[] mRandomFormation3 = new int[]{0,1,0,2,0};
	int[] mRandomFormation4 = new int[]{1,2,1,0,2};
	int[] mRandomFormation5 = new int[]{1,0,2,1,0};
	int[] mRandomFormation6 = new int[]{1,2,0,2,1};
	int[] mRandomFormation7 = new int[]{2,0,1,2,1};
	int[] mRandomFormation8 = new int[]{2,0,2,1,0};

	/// <summary>
	/// Filled in Start with keys 0 through 8; UpdateFrame draws a key with MTRandom.Range(0,9) and
	/// indexes this map directly, so it must be populated before the first fiber wave.
	/// </summary>
	Dictionary<int,int[]> mRandomFormationDic = new Dictionary<int, int[]>();
	int countRandom;


	// Use this for initialization
	void Start () {
		mStartTime = Time.time;
		mRandomFormation0 = new int[]{0,1,2,1,0};
		mRandomFormation1 = new int[]{0,2,0,1,2};
		mRandomFormation2 = new int[]{0,1,0,1,0};
		mRandomFormation3 = new int[]{0,1,0,2,0};
		mRandomFormation4 = new int[]{1,2,1,0,2};
		mRandomFormation5 = new int[]{1,0,2,1,0};
		mRandomFormation6 = new int[]{1,2,0,2,1};
		mRandomFormation7 = new int[]{2,0,1,2,1};
		mRandomFormation8 = new int[]{2,0,2,1,0};

		// Dictionary.Add throws on a duplicate key, so this setup must run only once per instance.
		mRandomFormationDic.Add(0,mRandomFormation0);
		mRandomFormationDic.Add(1,mRandomFormation1);
		mRandomFormationDic.Add(2,mRandomFormation2);
		mRandomFormationDic.Add(3,mRandomFormation3);
		mRandomFormationDic.Add(4,mRandomFormation4);
		mRandomFormationDic.Add(5,mRandomFormation5);
		mRandomFormationDic.Add(6,mRandomFormation6);
		mRandomFormationDic.Add(7,mRandomFormation7);
		mRandomFormationDic.Add(8,mRandomFormation8);
	}

	public	int	mCheckTime;
	int addFloorCount;

	public void UpdateFrame(){
		// No waves start or advance while a boss is active or while fiber status is None.
		if(mMain.mBuildingManager.mBossStatus!=BuildingManager.BossStatus.None){
			return;
		}
		
		if(mMain.mFiberStatus==MainLoop.FiberStatus.None){
			return;
		}
		
		if(mStatus==Status.Check){

			if(Time.time - mStartTime>mCheckTime){
				if(mMain.mFiberStatus==MainLoop.FiberStatus.Ready){
					mMain.mFiberStatus = MainLoop.FiberStatus.Fiber;
					mRealPos = new List<int>();
					int rand = MTRandom.Range(0,9);
					int[] array = mRandomFormationDic[rand];
					// On even levels, for example level 2 where (2-1)%2 is 1, addFloorCount grows
					// by 2. It is never reset, so each such wave is longer than the last: with
					// addFloorCount at 4, the loop runs 9 times over formation slots 0-4 and then
					// 0-3.
					int floor = (GameManager.mGameLevel-1)%2;
					if(floor==1){
						addFloorCount+=2;
					}
					for(int i=0;i<5+addFloorCount;i++){
						selectFiberPosition(array[i%5]);
					}
				}else{
					// A normal wave targets the lane the player currently stands in.
					int myPos = (int)mMain.mPos;
					selectPosition(myPos);
				}
			}
		}else if(mStatus==Status.Alert){
			if(Time.time - mStartTime>mCheckTime+2){
				// In fiber mode mulity grows by 65 per lane, so successive enemies spawn 65, 130,
				// 195… units higher and arrive staggered.
				int mulity=0;
				foreach(int pos in mRealPos){
					mRedAlert[pos].SetActive(true);
					if(mMain.mFiberStatus==MainLoop.FiberStatus.Fiber){
						mulity+=65;
						int rand = MTRandom.Range(0,2);
						switch(rand){
						case 0:
							// (pos-1)*25 maps lanes 0, 1 and 2 to x positions -25, 0 and 25.
							Drill((pos-1)*25,mulity);
							break;
						case 1:
							Bomb((pos-1)*25,mulity);
							break;
						}
					}else if(mDifficult==Difficult.Easy){
						mulity = 0;
						Drill((pos-1)*25,mulity);
					}else if(mDifficult==Difficult.Normal){
						mulity = 0;
						Bomb((pos-1)*25,mulity);
					}else if(mDifficult==Difficult.Hard){
						// Hard ignores the chosen lane and places two enemies on fixed lanes, with
						// the second one 65 units higher.
						int rand = MTRandom.Range(0,9);
						switch(rand){
						case 0:
							Drill(-25,0);
							Drill(0,65);
							break;
						case 1:
							Drill(0,0);
							Drill(25,65);
							break;
						case 2:
							Drill(-25,0);
							Drill(25,65);
							break;
						case 3:
							Bomb(-25,0);
							Bomb(0,65);
							break;
						case 4:
							Bomb(0,0);
							Bomb(25,65);
							break;
						case 5:
							Bomb(-25,0);
							Bomb(25,65);
							break;
						case 6:
							Bomb(-25,0);
							Drill(0,65);
							break;
						case 7:
							Bomb(0,0);
							Drill(25,65);
							break;
						case 8:
							Drill(-25,0);
							Bomb(25,65);
							break;

						}
					}else if(mDifficult==Difficult.Expert){
						ZigZagDrill((pos-1)*25);
					}else if(mDifficult==Difficult.Dead){
						Drill(-25,0);
						Bomb(0,65);
						Drill(25,130);
					}
				}
				// Switching to Make here means the spawning above happens once per wave.
				mStatus = Status.Make;
			}
		}else if(mStatus==Status.Make){
			// Warnings go off at +3 s, but a fiber wave holds the Make state until +7 s before it
			// resets. Resetting mStartTime restarts the Check countdown.
			if(Time.time - mStartTime>mCheckTime+3){
				mRedAlert[0].SetActive(false);
				mRedAlert[1].SetActive(false);
				mRedAlert[2].SetActive(false);
				mMain.mIngameManager.mWarning.gameObject.SetActive(false);
				if(mMain.mFiberStatus==MainLoop.FiberStatus.Fiber){
					if(Time.time - mStartTime>mCheckTime+7){
						mMain.mFiberStatus = MainLoop.FiberStatus.None;
						mStatus = Status.Check;
						mStartTime = Time.time;
					}
				}else{
					mMain.mFiberStatus = MainLoop.FiberStatus.None;
					mStatus = Status.Check;
					mStartTime = Time.time;
				}
			}
		}
	}

	/// <summary>
	/// Only records the lane; the warning is lit later, in the Alert stage.
	/// </summary>
	void selectPosition(int pos){
		mTmpPos = new List<int>(){0,1,2};
		mRealPos = new List<int>();
		mTmpPos.Remove(pos);
		mRealPos.Add(pos);
		mStatus = Status.Alert;
	}

	/// <summary>
	/// Unlike selectPosition, this appends without clearing and lights the warning at once. The
	/// caller replaces mRealPos with a new list before the loop.
	/// </summary>
	void selectFiberPosition(int pos){
		mRealPos.Add(pos);
		mRedAlert[pos].SetActive(true);
		mStatus = Status.Alert;
	}

	int getRandomPos(List<int> list){
		int index = MTRandom.Range(0,list.Count);

		return list[index];
	}

	IEnumerator stopAlert(){
		yield return new WaitForSeconds(1);
		ClearAlert();
	}

	public void ClearAlert(){
		mRedAlert[0].SetActive(false);
		mRedAlert[1].SetActive(false);
		mRedAlert[2].SetActive(false);
	}

	/// <summary>
	/// Spawns under mEnemyPoint at local y 360+addTerm and moves straight down, at 160 during a
	/// fiber wave and 130 otherwise.
	/// </summary>
	GameObject Drill(int xpos,int addTerm){
		GameObject obj = mMain.Eff_Prefab("Robot/Robot_img_Drill",mMain.mEnemyPoint,false,"Drill");
		obj.transform.localPosition = new Vector3(xpos,360 + addTerm,-25);
		obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
		obj.name="Drill";
		EnemyControl script = obj.GetComponent<EnemyControl>();
		script.mDirection = new Vector3(0,-1,0);
		if(mMain.mFiberStatus==MainLoop.FiberStatus.Fiber){
			script.mSpeed = 160f;
		}else{
			script.mSpeed = 130f;
		}
		script.IsHit = false;
		return obj;
	}

	GameObject ZigZagDrill(int xpos){
		GameObject obj = mMain.Eff_Prefab("Robot/Robot_img_Drill_ZigZag",mMain.mEnemyPoint,false,"ZigZagDrill");
		// The vertical jitter applies only from level 4 upward; below that, every zigzag drill
		// starts at y 360.
		int rand = MTRandom.Range(-5,20);
		if(GameManager.mGameLevel<4){
			rand = 0;
		}
		obj.transform.localPosition = new Vector3(xpos,360 + rand,-25);
		obj.name="ZigZagDrill";
		EnemyControl script = obj.GetComponent<EnemyControl>();
		script.mDirection = new Vector3(0,-1,0);
		script.mSpeed = 130f;
		script.IsHit = false;
		PingPongPosition pingpongScript = obj.gameObject.GetComponent<PingPongPosition>();
		pingpongScript.mFrom = xpos;
		// Sets the swing target to a neighbouring lane: -25 and 25 swing to 0, and 0 swings to 25.
		// Any other x leaves mTo as the prefab set it.
		switch(xpos){
		case -25:
			pingpongScript.mTo = 0;
			break;
		case 0:
			pingpongScript.mTo = 25;
			break;
		case 25:
			pingpongScript.mTo = 0;
			break;
		}
		return obj;
	}

	GameObject Bomb(int xpos,int addTerm){
		GameObject obj = mMain.Eff_Prefab("Robot/Robot_img_Bomb",mMain.mEnemyPoint,false,"Bomb");
		obj.transform.localPosition = new Vector3(xpos,360 + addTerm,-25);
		obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
		obj.name="Bomb";
		BombControl script = obj.GetComponent<BombControl>();
		// The bomb gets the main loop reference before ResetBomb runs.
		script.mMain = mMain;
		script.ResetBomb();
		return obj;
	}

	void disableBeam(){
		mMain.mIngameManager.mWarningBeam.gameObject.SetActive(false);
	}
}
