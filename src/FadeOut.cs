/*
 * Shows a hit score popup. StartAnim writes the points and plays HitAnim; a later Fade call makes
 * Update lower the label and line alpha together, then hide the object.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour {
	public Animation mAnim;
	public float mSpeed =5;
	public UISprite mLine;
	public UILabel mLabel;
	bool isFade;
	float mLinetTime;

	public void Fade(){
		isFade = true;
		mLinetTime = Time.time;
	}

	public void StartAnim(int point){
		mLabel.alpha = 1;
		mLine.alpha = 1;
		gameObject.SetActive(true);
		mLabel.text = point.ToString();
		mAnim.Play("HitAnim");
	}
	
	// Update is called once per frame
	void Update () {
		if(isFade){
			float t = Time.time - mLinetTime;
			// With mSpeed 5, alpha reaches 0.1 after (1 − 0.1) / 5 = 0.18 s.
			float alpha = Mathf.Lerp(1, 0, t * mSpeed);
			mLabel.alpha = alpha;
			mLine.alpha = alpha;

			if(mLine.color.a <= 0.1f)	if(mLabel.color.a <= 0.1f){
				mLabel.alpha = 0;
				mLine.alpha = 0;
				gameObject.SetActive(false);
				isFade = false;
			}
		}
	}
}
