/*
 * Shows the boss gauge for the current level. The boss type is (level − 1) modulo the boss count,
 * so with three bosses level 5 gives type 1; only that portrait stays active, and it is named from
 * the boss list.
 */
using UnityEngine;

public class BossGage : MonoBehaviour {
	public MainLoop mMain;
	public UILabel mHpLabel;
	public UILabel mName;
	public GameObject[] mBoss;
	public GameObject mBossSpot;

	public void SetBoss()
	{
		mBossSpot.gameObject.SetActive(true);
		int total = mMain.mIngameManager.mBossManager.mTotalBoss;
		int bossType = (GameManager.mGameLevel-1)%total;
		
		int i = 0;
		foreach(GameObject pObj in mBoss)
		{
			pObj.SetActive(false);

			if(bossType == i)
			{
				pObj.SetActive(true);
			}

			i ++;
		}

		mBoss[bossType].SetActive(true);

		mName.text = mMain.mIngameManager.mBossList[bossType];
	}
}
