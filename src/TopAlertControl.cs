/*
 * Shows a top banner with a title and steps it through fade-in, a two-second hold and a fade-out
 * before hiding it. SetAlert starts the cycle, and Update advances it only while IsFade is set.
 * The Lerp parameter is elapsed time multiplied by duration, so with duration 3 each fade reaches
 * its 0.9 or 0.1 threshold after about 0.3 s.
 */
using UnityEngine;

public class TopAlertControl : MonoBehaviour {
	public Animation mAnim;
	public UISprite mAlertSprite;
	public UILabel mTitle;

	public bool IsFade;
	[HideInInspector]
	public Status mStatus;

	public enum Status{
		FadeIn=0,Hold,FadeOut
	}

	public float duration = 3.0f;
	float lerp;
	float mHoldTime;
	float a;
	float b = 1f;

	// Use this for initialization
	void Start () {
		IsFade = false;
		a =0f;
		b = 1f;
	}

	public void SetAlert(string title){
		mHoldTime = Time.time;
		IsFade = true;
		mAlertSprite.gameObject.SetActive(true);
		mTitle.gameObject.SetActive(true);
		mTitle.text = title;
		mAnim.Play("TopAlert");
	}
	// Update is called once per frame
	void Update () {
		if(!IsFade)
			return;
		if(mStatus==Status.FadeIn){
			mAlertSprite.alpha = Mathf.Lerp (a, b, (Time.time - mHoldTime)*duration);
			mTitle.alpha = Mathf.Lerp (a, b, (Time.time - mHoldTime)*duration);
				// Snapping to full alpha and swapping a and b makes the same Lerp run from 1 to 0
				// in the fade-out.
				if(mAlertSprite.alpha>=0.9f&&mTitle.alpha>=0.9f){
					mAlertSprite.alpha = 1;
					mTitle.alpha = 1;
					a = 1f;
					b = 0f;
					mHoldTime = Time.time;
					mStatus = Status.Hold;
				}
		}else if(mStatus==Status.Hold){
			if(Time.time - mHoldTime>2){
				mStatus = Status.FadeOut;
				mAnim.Play("TopAlert_Return");
				mHoldTime = Time.time;
			}
		}else if(mStatus==Status.FadeOut){
			mAlertSprite.alpha = Mathf.Lerp (a, b, (Time.time - mHoldTime)*duration);
			mTitle.alpha = Mathf.Lerp (a, b, (Time.time - mHoldTime)*duration);
			if(mAlertSprite.alpha<=0.1f&&mTitle.alpha<=0.1f){
				mAlertSprite.alpha = 0;
				mTitle.alpha = 0;
				a = 0f;
				b = 1f;
				mHoldTime = 0;
				// Restores the fade-in settings so the next SetAlert starts from transparent.
				mStatus = Status.FadeIn;
				IsFade = false;
				mAlertSprite.gameObject.SetActive(false);
				mTitle.gameObject.SetActive(false);
			}
		}
	}
}
