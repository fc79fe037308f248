// TimeZone.cs	//
using UnityEngine;
using System;
using System.Collections;

public class TimeZone : MonoBehaviour {
	public MainLoop mMain;
	
	public UILabel mTenLabel;
	public UILabel mOneLabel;

	public UILabel mMilliTenLabel;
	public UILabel mMilliOneLabel;

	private int mSecond; 
	private int mMilliSec;
	private float mPassedTime;

	public UILabel addIcon;
	public UILabel addTenLabel;
	public UILabel addOneLabel;
	
	public UILabel addMilliTenLabel;
	public UILabel addMilliOneLabel;
	
	public Animation mAddAnim;
	/// <summary>
	/// Hundredths of a second the clock drops per real second.
	/// </summary>
	public float mTimeSpeed = 50f;

	public SpritePingPongAlpha mBloodAlert;
	
	enum Status{
		Normal=0,
		Red
	}
	
	Status mStatus;
	int mTweenId;

	public void SetTimeSpeed() {
		// With LifeUp the clock runs slower, 150 instead of 200 hundredths per second.
		if(GlobalManager.instance.mShopDB.LifeUp){
			mTimeSpeed = 150f;
		}else{
			mTimeSpeed = 200f;
		}
	}
	
	/// <summary>
	/// Starts the countdown from 99.99 in white.
	/// </summary>
	public void SetTimeZone()
	{
		mSecond = 99;
		mMilliSec = 99;
		mPassedTime = 0;
		SetColor(Color.white);
		StartCoroutine("timezone");
	}
	
	IEnumerator timezone()
	{
		while(true)
		{
			if(!GameManager.IsGamePause)
			{
				// mPassedTime counts hundredths since the last wrap. At speed 200, 0.5 s gives
				// 100, so mMilliSec becomes -1 and the clock wraps. The remainder past the wrap is
				// dropped.
				mPassedTime += Time.deltaTime * mTimeSpeed;
				mMilliSec = 99 - (int)mPassedTime;
				
				if(mMilliSec < 0)
				{
					mPassedTime = 0;
					
					// At zero seconds the hundredths stay at 0, which lets the game-over check
					// below fire.
					if(mSecond > 0)
					{
						mMilliSec = 99;
						mSecond --;
					}
					else
					{
						mMilliSec = 0;
					}
				}
				
				//	Tick 10's Time	//
				int milliOne = mMilliSec % 10;
				int milliTen = mMilliSec / 10;
				
				int one = mSecond % 10;
				int ten = mSecond / 10;
				
				mTenLabel.text = ten.ToString();
				mOneLabel.text = one.ToString();
				
				mMilliTenLabel.text = milliTen.ToString();
				mMilliOneLabel.text = milliOne.ToString();

				// Red alert turns on below 20 seconds; each branch acts only on a state change, so
				// colours are not reset every frame.
				if(mSecond<20&&mStatus==Status.Normal){
					mStatus = Status.Red;
					mBloodAlert.gameObject.SetActive(true);
					SetColor(Color.red);
				}else if(mSecond>=20&&mStatus==Status.Red){
					mStatus = Status.Normal;
					mBloodAlert.gameObject.SetActive(false);
					SetColor(Color.white);
				}
				
								
				// Game over ends this coroutine; a new countdown needs another start.
				if(mMilliSec == 0 && mSecond == 0)
				{
					GameManager.IsGameOver = true;
					mMain.mCharacterControl.mSpriteSpot.gameObject.SetActive(false);
					mMain.GameOver();
					
					yield break;
				}
				
			}
			
			yield return null;
		}
	}
	void SetColor(Color color){
		mTenLabel.color = color;
		mOneLabel.color = color;
		mMilliTenLabel.color = color;
		mMilliOneLabel.color = color;
	}
	
	public void SetAddTime(int second,int milli,bool plus)
	{
		// Splits the value into digits: 15 gives ten 1 and one 5.
		int one = second % 10;
		int ten = second / 10;
		
		int milliOne = milli % 10;
		int milliTen = milli / 10;
		
		addTenLabel.text = ten.ToString();
		addOneLabel.text = one.ToString();
		
		addMilliTenLabel.text = milliTen.ToString();
		addMilliOneLabel.text = milliOne.ToString();
		
		Color32 color;
		if(plus){
			addIcon.text = "+";
			color = new Color32 (150, 251,41,255);
			mSecond+=second;
			mMilliSec+=milli;
			// Seconds and hundredths are clamped separately to 0 to 99, with no carry or borrow
			// between them.
			if(mSecond>99){
				mSecond = 99;
			}
			if(mMilliSec>99){
				mMilliSec = 99;
			}
		}else{
			addIcon.text = "-";
			color = new Color32 (255, 0,0,255);
			mSecond-=second;
			mMilliSec-=milli;
			if(mSecond<0){
				mSecond = 0;
			}
			if(mMilliSec<0){
				mMilliSec = 0;
			}
			mBloodAlert.gameObject.SetActive(true);
			// The short blink is only set up in Normal; in Red the alert stays on.
			if(mStatus==Status.Normal)
				StartCoroutine(delayDeactivate(0.4f,mBloodAlert.gameObject));
		}
		
		addTenLabel.color = color;
		addOneLabel.color = color;
		addMilliTenLabel.color = color;
		addMilliOneLabel.color = color;
		addIcon.color = color;
		
		addTenLabel.alpha = 1;
		addOneLabel.alpha = 1;
		addMilliTenLabel.alpha = 1;
		addMilliOneLabel.alpha = 1;
		addIcon.alpha = 1;
		
		mAddAnim.gameObject.SetActive(true);
		// After a 2 s delay, the labels fade from alpha 1 to 0 over 3 s through fade, and close
		// hides the animation object.
		iTween.ValueTo(gameObject, iTween.Hash("name", "tween"+mTweenId, "from",1 , "to", 0, "time", 3f,"delay",2, "onupdate", "fade", "onupdatetarget", this.gameObject, "oncomplete", "close", "oncompletetarget", this.gameObject));
	}
	
	/// <summary>
	/// Adds time and starts another countdown coroutine with the hundredths counter reset.
	/// </summary>
	public void SetSpurt(int second,int milli){
		SetAddTime(second,milli,true);
		
		mPassedTime = 0;
		SetColor(Color.white);
		StartCoroutine("timezone");
	}

	void fade(float ratio){
		addTenLabel.alpha = ratio;
		addOneLabel.alpha = ratio;
		addMilliTenLabel.alpha = ratio;
		addMilliOneLabel.alpha = ratio;
		addIcon.alpha = ratio;
	}
	void close(){
		mAddAnim.gameObject.SetActive(false);
	}
	IEnumerator delayDeactivate(float time,GameObject obj){
		yield return new WaitForSeconds(time);
		obj.SetActive(false);
	}
	
	public int GetSecond() {
		return mSecond;
	}
}
