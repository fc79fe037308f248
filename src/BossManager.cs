/*
 * Sets up and tracks the boss fight. SetBoss fills the gauge, picks a difficulty tier from the
 * level and starts the boss attacks. GetLife, GetWeight and GetDemage scale with the level.
 * DemageBoss turns the last building's remaining life into the gauge fill and lights floor fires
 * as the fill falls. GetLife must run before DemageBoss, because DemageBoss divides by the life
 * GetLife stores.
 */
using UnityEngine;

public class BossManager : MonoBehaviour {
	public MainLoop mMain;
	public int mTotalBoss;
	int mNowBossLife;
	public UISprite mBossGageSp;
	public BossGage mBossGage;
	public GameObject mBossGageObj;

	public void SetBoss()
	{
		mBossGageSp.fillAmount = 1;
		mBossGageObj.SetActive(true);

		int total = mMain.mIngameManager.mBossManager.mTotalBoss;
		int bossType = (GameManager.mGameLevel-1)%total;

		// The checks run in ascending order and the last one met wins: level 1 is Easy, 2–5
		// Normal, 6–8 Hard, 9–11 Expert, and 12 or higher Dead.
		mMain.mRuleManager.mDifficult = RuleManager.Difficult.Easy;
		if(GameManager.mGameLevel >= 2)
		{mMain.mRuleManager.mDifficult = RuleManager.Difficult.Normal;}
		if(GameManager.mGameLevel >= 6)
		{mMain.mRuleManager.mDifficult = RuleManager.Difficult.Hard;}
		if(GameManager.mGameLevel >= 9)
		{mMain.mRuleManager.mDifficult = RuleManager.Difficult.Expert;}
		if(GameManager.mGameLevel >= 12)
		{mMain.mRuleManager.mDifficult = RuleManager.Difficult.Dead;}

		mMain.mIngameManager.mBossWeapon.WhoisBoss();
	}

	public GameObject GetBoss(int idx)
	{
		GameObject pObj = null;
		int total = mTotalBoss;
		int bossType = (GameManager.mGameLevel-1)%total;
		// The path depends only on the level: with three bosses, level 4 loads Boss/Boss1_100.
		return loadPrefab("Boss/Boss"+(bossType+1) +"_100");
	}

	public int GetLife()
	{
		// Equals 2000 + 1200 × (level − 1), so level 1 gives 2000 and level 3 gives 4400.
		mNowBossLife = 2000+((GameManager.mGameLevel-1)*1000) + ((GameManager.mGameLevel-1)*200);
		return mNowBossLife;
	}

	public float GetWeight()
	{
		// Level 1 gives 0.038 and level 5 gives 0.056.
		return 0.038f + ((GameManager.mGameLevel-1) * 0.0045f);
	}

	public int GetDemage()
	{
		// Level 5 gives 38.
		return 30 + ((GameManager.mGameLevel-1)*2);
	}
	
	public void DemageBoss()
	{
		// Once the gauge is empty, later calls change nothing.
		if(mBossGageSp.fillAmount <= 0)
			return;

		float nowLife = mMain.mBuildingManager.mBuilding[mMain.mBuildingManager.mBuilding.Count-1].mLife;
		if(nowLife <= 0)
		{
			nowLife = 0;
			mBossGageObj.SetActive(false);
		}

		// For example, 1100 life left of 4400 gives 0.25.
		mBossGageSp.fillAmount = nowLife/mNowBossLife;
		Floor mytFloor = mMain.mBuildingManager.mBuilding[0].mFloor;
		// Only the first band that matches applies on each call, so 0.25 lands in the 0.3 band and
		// lights fires 2 to 7. Fires lit earlier stay on, and a fill above 0.8 lights nothing.
		if(mBossGageSp.fillAmount <= 0.1f)
		{
			mytFloor.MakeCrack();
			mytFloor.mFire[0].SetActive(true);
		}
		else if(mBossGageSp.fillAmount <= 0.2f)
		{
			mytFloor.MakeCrack();
			mytFloor.mFire[1].SetActive(true);
		}
		else if(mBossGageSp.fillAmount <= 0.3f)
		{
			mytFloor.MakeCrack();
			mytFloor.mFire[2].SetActive(true);
			mytFloor.mFire[3].SetActive(true);
			mytFloor.mFire[4].SetActive(true);
			mytFloor.mFire[5].SetActive(true);
			mytFloor.mFire[6].SetActive(true);
			mytFloor.mFire[7].SetActive(true);
		}
		else if(mBossGageSp.fillAmount <= 0.4f)
		{
			mytFloor.MakeCrack();
			mytFloor.mFire[3].SetActive(true);
		}
		else if(mBossGageSp.fillAmount <= 0.5f)
		{
			mytFloor.MakeCrack();
			mytFloor.mFire[4].SetActive(true);
		}
		else if(mBossGageSp.fillAmount <= 0.6f)
		{
			mytFloor.MakeCrack();
			mytFloor.mFire[5].SetActive(true);
			mytFloor.mFire[6].SetActive(true);
			mytFloor.mFire[7].SetActive(true);
		}
		else if(mBossGageSp.fillAmount <= 0.7f)
		{
			mytFloor.MakeCrack();
			mytFloor.mFire[6].SetActive(true);
		}
		else if(mBossGageSp.fillAmount <= 0.8f)
		{
			mytFloor.MakeCrack();
			mytFloor.mFire[7].SetActive(true);
		}

		if(mBossGageSp.fillAmount <= 0.15f)
		{
			// From 15% fill downward the boss stops attacking.
			mMain.mIngameManager.mBossWeapon.Stop();
		}

	}

	GameObject loadPrefab(string url)
	{
		// Loads the asset from Resources under Prefab/ and returns a new instance, not the loaded
		// asset.
		GameObject pObj = Resources.Load("Prefab/"+url) as GameObject;
		GameObject actor = Instantiate(pObj) as GameObject;
		return actor;
	}
}
