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
		
		int Total = mMain.mIngameManager.mBossManager.mTotalBoss;
		int mLvBoss = (GameManager.mGameLevel-1)%Total;
		// mBoss must hold one entry per boss index.
		mBoss[mLvBoss].SetActive(true);
	}

	void bossAnimStart()
	{
		mCircle.SetActive(true);
		mCircleAnim.Play("Boss_Circle");

		int Total = mMain.mIngameManager.mBossManager.mTotalBoss;
		int mLvBoss = (GameManager.mGameLevel-1)%Total;
		mBoss[mLvBoss].SetActive(true);

		mBossName.text = mMain.mIngameManager.mBossList[mLvBoss];

		mBossAnim.Play("Boss_Face");

	}
	
	/// <summary>
	/// Shows the entry whose object name matches exactly and hides all others.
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
