/*
 * Fills one ranking row from a FriendInfo and its zero-based rank: name, thumbnail, score text, a
 * medal or rank number, and which of three grade and three character objects are visible. The info
 * is kept for SendCan, which shows a fixed notice popup with an OK button.
 */
using UnityEngine;

public class RankingList : MonoBehaviour {

	public GameObject[] mMedal;
	public UILabel mGradeLabel;
	public GameObject[] mClass;
	public UILabel mName;
	public UILabel mScore;
	public GameObject[] mCharacter;
	public UIButtonMessage mMailBtn;
	public UIButtonMessage mCanBtn;
	public UILabel mSendLabel;
	public UISprite mThum;
	FriendInfo mFriendInfo;

	public void SetList(FriendInfo info, int rank) {
		mFriendInfo = info;
		// The local player is matched by device id, and for that row the thumbnail sprite is left
		// as it was.
		if (info.KakaoId == SystemInfo.deviceUniqueIdentifier) {
			mName.text = "Player";
		} else {
			mName.text = info.KakaoId.ToString();
			mThum.spriteName = info.PlayerPicture;
		}

		int score = info.Score;
		// A score of -1 shows the localized "Training" text instead of a number.
		if (score == -1) {
			mScore.text = Localization.instance.Get("Training");
		} else {
			mScore.text = score.ToString();
		}

		// Ranks 0 to 2 get a medal and no number. From rank 3 on, all medals are hidden and the
		// label shows rank + 1, so rank 4 shows "5".
		if (rank < 3) {
			mGradeLabel.text = string.Empty;
		} else {
			mGradeLabel.text = (rank + 1).ToString();
			mMedal[0].SetActive(false);
			mMedal[1].SetActive(false);
			mMedal[2].SetActive(false);
		}
			
		// Medal order is reversed: rank 0 lights mMedal[2] and rank 2 lights mMedal[0].
		switch (rank) {
		case 0 :
			mMedal[0].SetActive(false);
			mMedal[1].SetActive(false);
			mMedal[2].SetActive(true);
			break;
		case 1 :
			mMedal[0].SetActive(false);
			mMedal[1].SetActive(true);
			mMedal[2].SetActive(false);
			break;
		case 2 :
			mMedal[0].SetActive(true);
			mMedal[1].SetActive(false);
			mMedal[2].SetActive(false);
			break;
		}

		// Grade and character ids outside 1 to 3 leave these objects as they were.
		switch (info.Grade) {
		case 1 :
			mClass[0].SetActive(true);
			mClass[1].SetActive(false);
			mClass[2].SetActive(false);
			break;
		case 2 :
			mClass[0].SetActive(false);
			mClass[1].SetActive(true);
			mClass[2].SetActive(false);
			break;
		case 3 :
			mClass[0].SetActive(false);
			mClass[1].SetActive(false);
			mClass[2].SetActive(true);
			break;
		}

		switch (info.ChId) {
		case 1 :
			mCharacter[0].SetActive(true);
			mCharacter[1].SetActive(false);
			mCharacter[2].SetActive(false);
			break;
		case 2 :
			mCharacter[0].SetActive(false);
			mCharacter[1].SetActive(true);
			mCharacter[2].SetActive(false);
			break;
		case 3 :
			mCharacter[0].SetActive(false);
			mCharacter[1].SetActive(false);
			mCharacter[2].SetActive(true);
			break;
		}
	}

	void SendCan () {
		Debug.Log("캔 보내기 : " + mFriendInfo.KakaoId);
		GlobalManager.instance.mNormalPop.SetNormalPop("카카오 준비 중", "카카오 캔 보내기\n기능이 준비 중입니다.",
													   true, string.Empty, Localization.instance.Get("Ok"), 
													   this.gameObject,new string[] {string.Empty, string.Empty}, string.Empty);
	}


	void OpenMailBox () {
	}

	void ClickList (int idx) {

	}
}
