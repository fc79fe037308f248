/*
 * Shows a daily bonus. SetDailyBonus fills the gold label and a hidden card. The first OpenCard
 * call spins for about one second and then reveals the card, and a later call hides the window.
 */
using UnityEngine;
using System.Collections;

public class DailyCard : MonoBehaviour 
{
	public UILabel mGoldLabel;
	public Card mCard;
	public GameObject mRoteEff;
	public GameObject mBombEff;

	private AvatarInfo mAvatarInfo;
	private int mRotCnt;
	private bool isRote = false;
	private bool isEnd = false;

	public void SetDailyBonus(AvatarInfo info, int gold)
	{
		mAvatarInfo = info;
		mCard.SetCard(info);
		mCard.gameObject.SetActive(false);
		mBombEff.SetActive(false);
		mGoldLabel.text = gold.ToString();

		gameObject.SetActive(true);
		isEnd = false;
		isRote = false;
	}

	private void OpenCard()
	{
		if(isEnd)
		{
			gameObject.SetActive(false);
			return;
		}

		// isRote blocks a second spin while one is running.
		if(isRote == false)
		{
			isRote = true;
			mRoteEff.SetActive(true);
			mRotCnt = 0;
			StartCoroutine("rotate");
		}
	}

	IEnumerator rotate()
	{
		// Twenty steps of 0.05 s each, with one tick sound per step.
		while(mRotCnt < 20)
		{
			mRotCnt++;
			GlobalManager.instance.Eff_Sound("Roulette0");
			yield return new WaitForSeconds(0.05f);
		}

		//펑
		GlobalManager.instance.Eff_Sound("RoulettePang");
		mBombEff.SetActive(true);
		mCard.gameObject.SetActive(true);
		mRoteEff.SetActive(false);
		isRote = false;
		isEnd = true;
	}
}
