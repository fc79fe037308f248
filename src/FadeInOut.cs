/*
 * Flashes a black overlay. StartFadeInOut arms it, then Update raises alpha until it reaches
 * mMaxAlpha, lowers it back, and hides the sprite.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour {
	public UISprite mBlack;
	public float mFadeInSpeed = 4;
	public float mFadeOutSpeed = 2.5f;
	public float mMaxAlpha = 0.85f;
	float mStartTime;
	public bool IsFadeStart = true;
	public Status mStatus;

	public enum Status{
		In,
		Out
	}



	public void StartFadeInOut(){
		mStatus = Status.In;
		IsFadeStart = true;
		mStartTime = Time.time;
		mBlack.alpha = 0.3f;
		mBlack.gameObject.SetActive(true);
	}
	
	void Update (){
		if(IsFadeStart){
			if(mStatus == Status.In){
				// Lerp clamps its factor to 0..1. With speed 4, alpha reaches 0.85 after 0.85 / 4
				// ≈ 0.21 s, which switches the overlay to fading out.
				mBlack.alpha = Mathf.Lerp(0, 1, (Time.time - mStartTime) * mFadeInSpeed);
				if(mBlack.alpha >= mMaxAlpha){
					mStartTime = Time.time;
					mStatus = Status.Out;
				}
			}else{
				// Alpha here is 0.85 × (1 − t) with t = elapsed × 2.5. It drops to 0.1 when t ≈
				// 0.88, about 0.35 s after the peak.
				mBlack.alpha = Mathf.Lerp(mMaxAlpha, 0, (Time.time - mStartTime) * mFadeOutSpeed);
				if(mBlack.alpha <= 0.1f){
					IsFadeStart = false;
					mBlack.alpha = 0;
					mBlack.gameObject.SetActive(false);
				}
			}
		}
	}
}
