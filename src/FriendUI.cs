/*
 * Shows the friend whose score the player is chasing during a run. SetFriend takes the friend list
 * from GameDB, picks the highest index whose id differs from this device's id and whose score is
 * non-negative, and displayGage shows that friend's rank, score, taunt and picture. SetDamage sets
 * the gauge from the current game score against that friend's score. Once the score passes it,
 * changeFriend moves to the next lower index and redisplays, hiding the panel after index 0 or
 * when no entries remain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendUI : MonoBehaviour {

	public UILabel mFriendNameLabel;
	public UILabel mScoreLabel;
	public UILabel mWord;
	public GameObject mBalloon;
	public UISprite mThum;
	public GameObject[] mKalel, mVictor, mLilly;
	public UISprite mGage;
	public Animation mAnim;

	List<FriendInfo> mFriendInfo;
	int mNowIdx = -1, mFriendMax;
	int mHp, mPrevHp;
	/// <summary>
	/// The y position the panel is put back to on each set or change.
	/// </summary>
	float mOrinY = 298;

	GameObject mPrevCharacter;
	public UITexture mFriendPicture;
		
		
	public FriendInfo GetNowFriend(){
		return mFriendInfo[mNowIdx];
	}
	
	public void SetFriend(){

		mGage.fillAmount = 1;
		transform.localPosition = new Vector3(389, mOrinY);
		mFriendInfo = GlobalManager.instance.mGameDB.mFriends;
		mFriendMax = mFriendInfo.Count;
		
		if(mFriendMax == 0){
			gameObject.SetActive(false);
			return;
		}
		
		// The list is scanned from the end downward, and the first entry that qualifies wins.
		for(int i = mFriendMax-1; i > -1; --i){
			if(mFriendInfo[i].KakaoId != SystemInfo.deviceUniqueIdentifier){
				if(mFriendInfo[i].Score >= 0)
				{	
					
					mNowIdx = i;
					break;	
				}
			}
		}
		
		if(mNowIdx == -1) gameObject.SetActive(false);
		else displayGage();
	}
	
	void displayGage(){
		
		if(mFriendInfo.Count == 0 || mNowIdx < 0)
			return;

		// The label shows a 1-based rank, so index 2 appears as "3 ".
		mFriendNameLabel.text = (mNowIdx+1) + " " +  mFriendInfo[mNowIdx].KakaoId;
		// mPrevHp keeps the previous friend's score, so the gauge spans from that score to the
		// current target.
		mPrevHp = mHp;
		mHp = mFriendInfo[mNowIdx].Score;
		mScoreLabel.text = mHp.ToString() + "/" + mHp.ToString();
		mWord.text = "You can`t bear my Wave!!";
		mBalloon.SetActive(true);
		StartCoroutine("delayDeadWord");
		
		mFriendPicture.gameObject.SetActive(false);
		SetCharacter();
	}
	
	void SetCharacter(){
		mFriendPicture.gameObject.SetActive(true);
		mFriendPicture.mainTexture = Resources.Load("Dummy/image/" + mFriendInfo[mNowIdx].PlayerPicture) as Texture2D;
	
	}
	
	IEnumerator delayDeadWord(){
		yield return new WaitForSeconds(3.0f);
		mBalloon.SetActive(false);
	}

	public void SetDamage(){
		
		if(mFriendInfo.Count == 0)
			return;

		if(!gameObject.activeSelf)
			return;
		
		int last = mHp - GlobalManager.instance.mGameDB.mGameScore;
		if(last <= 0) last = 0;
		mScoreLabel.text = last.ToString() + "/" + mHp.ToString();
		
		// This simplifies to mHp − gameScore. For example, with mPrevHp 100, mHp 300 and score
		// 200, value is 100 and fillAmount is 100 / 200 = 0.5.
		int value = mHp - mPrevHp - (GlobalManager.instance.mGameDB.mGameScore - mPrevHp);
		
		float v = (float)value / (mHp-mPrevHp);
		mGage.fillAmount = v;
		
		if(last <= 0){
			StartCoroutine("changeFriend");
		}
	}
	
	IEnumerator changeFriend(){
		
		if(!gameObject.activeSelf)
			yield break;
		
		mAnim.Play("FriendChange");
		mBalloon.SetActive(false);
		
		// Index 0 is the last candidate, so passing it hides the panel.
		if(mNowIdx == 0){
			gameObject.SetActive(false);
			StopCoroutine("changeFriend");
			yield break;
		}
		
		mGage.fillAmount = 1;
		transform.localPosition = new Vector3(389, mOrinY);
		
		
		NextFriend();
		
		displayGage();
	}
	
	/// <summary>
	/// Steps down through the list, skipping only this device's own entry. If it runs past index 0,
	/// the panel is hidden.
	/// </summary>
	void NextFriend(){
		
		while(true){
			mNowIdx--;
			if(mNowIdx < 0){
				gameObject.SetActive(false);
				break;
			}else{
				if(mFriendInfo[mNowIdx].KakaoId != SystemInfo.deviceUniqueIdentifier){
					break;
				}
			}
		}
	}

}
