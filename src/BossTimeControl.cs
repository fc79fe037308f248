/*
 * Shows the boss intro. SetBossTime hides every boss portrait and then shows the one for the
 * current level, chosen as (level − 1) modulo the boss count. bossAnimStart shows the circle,
 * plays its animation, shows that portrait with the boss name and plays the face animation.
 */
using UnityEngine;

public class BossTimeControl : MonoBehaviour {
	public MainLoop mMain;
	public Transform mTitleBar;
	public Transform mBottomBar;
	public UILabel mBossName;
	public GameObject mBG;
	public GameObject mBeam;
	public GameObject mCircle;
	public Animation mCircleAnim;
	public GameObject[] mBoss;
	public Animation mBossAnim;

	public void SetBossTime()
	{
		foreach(GameObject pObj in mBoss)
		{
			pObj.SetActive(false);
		}
		
		int total = mMain.mIngameManager.mBossManager.mTotalBoss;
		int bossType = (GameManager.mGameLevel-1)%total;
		mBoss[bossType].SetActive(true);
	}

	void bossAnimStart()
	{
		mCircle.SetActive(true);
		mCircleAnim.Play("Boss_Circle");

		int total = mMain.mIngameManager.mBossManager.mTotalBoss;
		int bossType = (GameManager.mGameLevel-1)%total;
		mBoss[bossType].SetActive(true);

		mBossName.text = mMain.mIngameManager.mBossList[bossType];

		mBossAnim.Play("Boss_Face");

	}
	
	/// <summary>
	/// Shows each portrait whose object name matches name and hides all the others, so portraits
	/// that share a name are all shown.
	/// </summary>
	void getBoss(string name)
	{
		foreach(GameObject pObj in mBoss)
		{
			if(pObj.name == name)
			{
				pObj.SetActive(true);
			}
			else
			{
				pObj.SetActive(false);
			}
		}
	}
}
