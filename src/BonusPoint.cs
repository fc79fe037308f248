/*
 * Shows a floating bonus label: SetBonus shows it at full alpha and plays its animation, and
 * FadeOut tweens alpha to zero over 1.2 seconds through fade, then close hides it.
 */
using UnityEngine;

public class BonusPoint : MonoBehaviour {
	public UILabel mLabel;
	public Animation mAnim;

	int mTweenId;

	public void SetBonus(string label)
	{
		gameObject.SetActive(true);
		mLabel.alpha = 1;
		mLabel.text = label;

		mAnim.Play("bonusPoint");
	}

	void FadeOut()
	{
		// Each call gets a new tween name.
		mTweenId ++;

		iTween.ValueTo(gameObject, iTween.Hash("name", "tween"+mTweenId, "from", 1, "to", 0, "time", 1.2f, "onupdate", "fade", "onupdatetarget", gameObject, "oncomplete", "close", "oncompletetarget", gameObject));
	}

	void fade(float ratio)
	{
		mLabel.alpha = ratio;
	}

	void close()
	{
		gameObject.SetActive(false);
	}
}
