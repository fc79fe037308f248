/*
 * Fills the boss banner: SetBoss picks the boss type as (level − 1) modulo the boss count, keeps
 * only that portrait active, shows the boss name and lights stars up to that type. SetCharacter
 * instead shows the player's current avatar and its name, chosen by the avatar's ChId.
 */
using UnityEngine;

public class BossGageControl : MonoBehaviour {
	public MainLoop mMain;
	public GameObject[] mStars;
	public UISprite mGage;
	public UILabel mBossName;
	public GameObject mBossPoint;
	public GameObject[] mBoss;
    public GameObject[] mCharacter; //0칼엘 1 빅터 2릴리 

	public void SetBoss()
	{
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

		mBossName.text = mMain.mIngameManager.mBossList[bossType];
		setStar(bossType);
	}

    public void SetCharacter()
    {
        // ChId values 1, 2 and 3 map to mCharacter slots 0, 1 and 2; any other id leaves the label
        // and the portraits unchanged.
        if (GlobalManager.instance.mGameDB.mNowAvatar.ChId == 1)                    //칼엘
        {
            mBossName.text = "Kal-El";
            mCharacter[0].SetActive(true);
        }
        else if (GlobalManager.instance.mGameDB.mNowAvatar.ChId == 2)               //빅터
        {
            mBossName.text = "Victor";
            mCharacter[1].SetActive(true);
        }
        else if (GlobalManager.instance.mGameDB.mNowAvatar.ChId == 3)               //릴리
        {
            mBossName.text = "Lilly";
            mCharacter[2].SetActive(true);
        }
    }

	/// <summary>
	/// Turns on the first length stars; a length larger than mStars runs past the end of the array.
	/// </summary>
	void setStars(int length)
	{
		for(int i = 0; i < length; i ++)
		{
			mStars[i].SetActive(true);
		}		
	}

	/// <summary>
	/// Turns on stars 0 through level inclusive, so boss type 1 lights two stars. It never turns a
	/// star off, so stars lit by an earlier call stay lit.
	/// </summary>
	void setStar(int level)
	{
		int i = 0;
		foreach(GameObject star in mStars)
		{
			star.SetActive(true);

			if(level == i)
				break;
			i++;
		}
	}
	/// <summary>
	/// Sets the active state of each direct child, not of obj itself.
	/// </summary>
	void SetVisible(GameObject obj, bool type)
	{
		for(int i = 0; i < obj.transform.childCount; i++)
		{
			 obj.transform.GetChild(i).gameObject.SetActive(type);
		}
	}
}
