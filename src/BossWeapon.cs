/*
 * Runs boss attacks as one coroutine that ticks every second. WhoisBoss resets both counters and
 * starts it, except on Easy. Every fifth tick fires a volley from the floor's weapon points. Every
 * tenth drill tick drops a wave of drills after a two-tick warning. Stop ends the coroutine by the
 * same name and hides the warnings and any weapon point left showing.
 */
using UnityEngine;
using System.Collections;

public class BossWeapon : MonoBehaviour {
	public MainLoop mMain;
	
	int mTimer;
	int mDrillTimer;
    /// <summary>
    /// Indexed by boss type, so it needs one entry for each boss.
    /// </summary>
    int[] mBossWeaponInfo = { 2, 4, 6};  //보스 무기 수 저장
	GameObject mNowWeaponPoint;

	public void WhoisBoss()
	{
		mTimer = 0;
		mDrillTimer = 0;
		if(mMain.mRuleManager.mDifficult != RuleManager.Difficult.Easy)
			StartCoroutine("shootTimer");
	}

	IEnumerator shootTimer()
	{
		if(GameManager.IsGameOver == true)
		{
			yield break;
		}

		int total = mMain.mIngameManager.mBossManager.mTotalBoss;
		Debug.Log ("bossTotal : " + total);
		int bossType = (GameManager.mGameLevel-1) % total;       // 보스종류
		Debug.Log ("level : " + bossType);
		// Starts at level − 1, so level 1 fires no volley shots.
		int intensity = (GameManager.mGameLevel-1);            // 레벨별 계산

		while(true)
		{
			yield return new WaitForSeconds(1f);
			mTimer ++;
			mDrillTimer ++;

			if(mTimer == 5)
			{
				mTimer = 0;

				int weaponCnt = mBossWeaponInfo[bossType];
                // Caps intensity at weaponCnt - 1, so no volley fires more weapons than the boss
                // has.
                intensity = intensity >= weaponCnt ? weaponCnt - 1 : intensity;
                int count = 0;

				Debug.Log ("intensity : " + intensity);
				// Each weapon point shows for two seconds before it fires. The wait happens inside
				// this coroutine, so the tick counters pause: a volley of 3 delays the next tick
				// by six seconds.
				for(int i=0; i<intensity; i++)
				{
					mNowWeaponPoint = mMain.mBuildingManager.mBuilding[0].mFloor.mWeaponPoint[i].gameObject;
				
					mNowWeaponPoint.SetActive(true);
					yield return new WaitForSeconds(2f);
					shoot(i, bossType);
					mNowWeaponPoint.SetActive(false);
				}
			}

			// The warning appears at tick 8, two ticks before the drills fall at tick 10.
			if(mDrillTimer == 8)
			{
				mMain.mIngameManager.mWarning.gameObject.SetActive(true);
				mMain.mIngameManager.mWarningBeam.gameObject.SetActive(true);
			}

			if(mDrillTimer == 10)
			{
				mMain.mIngameManager.mWarning.gameObject.SetActive(false);
				mMain.mIngameManager.mWarningBeam.gameObject.SetActive(false);

				mMain.mBuildingManager.Reflect(-0.35f);
				// Weight is set to zero during the drill wave and restored from GetWeight after
				// the wait.
				mMain.mBuildingManager.mWeight = 0;
				
				mDrillTimer = 0;

				// Level 3 gives 9 drills, each placed 85 units above the previous one.
				int cnt = 5 + ((GameManager.mGameLevel-1) * 2);
				for(int i=0; i<cnt; i++)
				{
					Drill(MTRandom.Range(-30, 30), i*85);
				}
				// Level 5 waits 3 + 4 × 0.75 = 6 seconds.
				yield return new WaitForSeconds(3f + (GameManager.mGameLevel-1) *0.75f);

				mMain.mBuildingManager.mWeight = mMain.mIngameManager.mBossManager.GetWeight();
				
			}
		}
	}

	void shoot(int idx, int type)
	{
		Transform weaponPoint = mMain.mBuildingManager.mBuilding[0].mFloor.mWeaponPoint[idx];
		
		GameObject pObj = mMain.Eff_Prefab("Boss/Weapon_Boss"+(type+1), mMain.mBossPoint.transform, false,"Boss/Weapon_Boss"+(type+1));
		pObj.transform.position = weaponPoint.position;
		
		Vector3 point = mMain.mCharacterControl.mSpriteSpot.position;
		// The shot is aimed from its spawn point toward the character's sprite spot.
		Vector3 toTarget = point - pObj.transform.position;
		float len = toTarget.magnitude;

		SimpleMoveControl sm = pObj.GetComponent<SimpleMoveControl>();
		sm.mDirection = toTarget;
		sm.mSpeed = 0.5f;
	}

	GameObject Drill(int xpos, int addTerm)
	{
		GameObject pObj = mMain.Eff_Prefab("Robot/Robot_img_Drill",mMain.mEnemyPoint, false,"Drill");
		// Starts at local y 360 plus addTerm under the enemy point and falls straight down at 170.
		pObj.transform.localPosition = new Vector3(xpos, 360 + addTerm, -25f);
		pObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
		pObj.name = "Drill";

		EnemyControl p = pObj.GetComponent<EnemyControl>();
		p.mDirection = new Vector3(0, -1, 0);
		p.mSpeed = 170f;
		p.IsHit = false;

		return pObj;
	}

	public void Stop()
	{
		Debug.Log("Stop");
		// The name must match the string used in StartCoroutine, or Unity does not stop the
		// coroutine.
		StopCoroutine("shootTimer");
		mMain.mIngameManager.mWarning.gameObject.SetActive(false);
		mMain.mIngameManager.mWarningBeam.gameObject.SetActive(false);
		// Hides the weapon point that was shown when a volley was cut off partway.
		if(mNowWeaponPoint != null)
		{
			mNowWeaponPoint.SetActive(false);
		}
	}


	public void BossShoot1()
	{
	}

}
