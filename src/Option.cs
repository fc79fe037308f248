/*
 * Drives the options window. SetOption opens it on the Option tab and mirrors the BGM, FX, invite
 * and can flags held in GameManager onto pairs of check objects. Each pair shows index 0 when its
 * flag is off and index 1 when it is on. The BGM and FX toggles flip their flag at once and save
 * On or Off to PlayerPrefs. The invite and can toggles go through a confirm popup whose Ok choice
 * names inviteQuit or canQuit.
 */
using UnityEngine;

public class Option : MonoBehaviour 
{
	public UIButtonMessage mOptionBtn; // 설정 버튼
	public UIButtonMessage mRecordBtn; // 전적 버튼
	public UISprite mOPtionSp; // 설정 스프라이트
	public UISprite mRecordSp; // 전적 스프라이트
	public UIButtonMessage mXBtn; // 닫기 버튼

	public UILabel mAppIdLabel; // AppID
	public UILabel mVersionLabel; // version

	public GameObject[] mBGMChecks; // BGM 체크 [0] - : [1] +
	public GameObject[] mFXChecks; // FX 체크 [0] - : [1] +
	public GameObject[] mInviteChecks; // 초대거절 체크 [0] - : [1] +
	public GameObject[] mCanChecks; // 구슬 체크 [0] - : [1] +

	public Status mStatus;

	public enum Status
	{
		Option,
		Record,
	}

	public void SetOption()
	{
		gameObject.SetActive(true);
		SetMenu(Status.Option);

		if(GameManager.IsBGM == false)
		{
			mBGMChecks[0].SetActive(true);
			mBGMChecks[1].SetActive(false);
		}
		else
		{
			mBGMChecks[0].SetActive(false);
			mBGMChecks[1].SetActive(true);
		}

		if(GameManager.IsFX == false)
		{
			mFXChecks[0].SetActive(true);
			mFXChecks[1].SetActive(false);
		}
		else
		{
			mFXChecks[0].SetActive(false);
			mFXChecks[1].SetActive(true);
		}

		if(GameManager.IsInvite == false)
		{
			mInviteChecks[0].SetActive(true);
			mInviteChecks[1].SetActive(false);
		}
		else
		{
			mInviteChecks[0].SetActive(false);
			mInviteChecks[1].SetActive(true);
		}

		if(GameManager.IsCan == false)
		{
			mCanChecks[0].SetActive(true);
			mCanChecks[1].SetActive(false);
		}
		else
		{
			mCanChecks[0].SetActive(false);
			mCanChecks[1].SetActive(true);
		}
	}

	/// <summary>
	/// Only swaps the tab title sprites; no other content is switched here.
	/// </summary>
	public void SetMenu(Status status)
	{
		switch(status)
		{
		case Status.Option:
			mOPtionSp.gameObject.SetActive(true);
			mRecordSp.gameObject.SetActive(false);
			break;
		case Status.Record:
			mOPtionSp.gameObject.SetActive(false);
			mRecordSp.gameObject.SetActive(true);
			break;
		}
	}

	private void bgm()
	{
		// Turning music off stops it; turning it on restarts playback at volume 1.
		if(GameManager.IsBGM == true)
		{
			// PlayerPrefs keeps the choice as the text On or Off under this key.
			PlayerPrefs.SetString("Slash/Test/BGM", "Off");
			GameManager.IsBGM = false;
			GlobalManager.instance.mBGM.StopBGM();
			mBGMChecks[0].SetActive(true);
			mBGMChecks[1].SetActive(false);
		}
		else
		{
			PlayerPrefs.SetString("Slash/Test/BGM", "On");
			GameManager.IsBGM = true;
			GlobalManager.instance.mBGM.PlayBGM();
			GlobalManager.instance.mBGM.SetVolume(1f);
			mBGMChecks[0].SetActive(false);
			mBGMChecks[1].SetActive(true);
		}
	}

	private void fx()
	{
		// Same as bgm but with no audio call; only the flag, the saved text and the checks change.
		if(GameManager.IsFX == true)
		{
			PlayerPrefs.SetString("Slash/Test/FX", "Off");
			GameManager.IsFX = false;
			mFXChecks[0].SetActive(true);
			mFXChecks[1].SetActive(false);
		}
		else
		{
			PlayerPrefs.SetString("Slash/Test/FX", "On");
			GameManager.IsFX = true;
			mFXChecks[0].SetActive(false);
			mFXChecks[1].SetActive(true);
		}
	}

	private void invite()
	{
		// The toggle does not happen here; inviteQuit runs only if the Ok choice is taken.
		GlobalManager.instance.mNormalPop.SetNormalPop(Localization.instance.Get("RejectInvitation"), Localization.instance.Get("DoURejectInvitation"), true, string.Empty, Localization.instance.Get("Ok"), this.gameObject, new string[]{string.Empty, "inviteQuit"}, string.Empty);
	}

	private void inviteQuit()
	{
		// Flips the flag and redraws its check pair to match.
		if(GameManager.IsInvite == true)
		{
			GameManager.IsInvite = false;
			mInviteChecks[0].SetActive(true);
			mInviteChecks[1].SetActive(false);
		}
		else
		{
			GameManager.IsInvite = true;
			mInviteChecks[0].SetActive(false);
			mInviteChecks[1].SetActive(true);
		}
	}

	private void can()
	{
		GlobalManager.instance.mNormalPop.SetNormalPop(Localization.instance.Get("L_GetCan"), Localization.instance.Get("DoURejectCan"), true, string.Empty, Localization.instance.Get("Ok"), this.gameObject, new string[]{string.Empty, "canQuit"}, string.Empty);
	}

	private void canQuit()
	{
		if(GameManager.IsCan == true)
		{
			GameManager.IsCan = false;
			mCanChecks[0].SetActive(true);
			mCanChecks[1].SetActive(false);
		}
		else
		{
			GameManager.IsCan = true;
			mCanChecks[0].SetActive(false);
			mCanChecks[1].SetActive(true);
		}
	}

	private void callcenter()
	{

	}

	private void cafe()
	{

	}

	private void leave()
	{

	}

	private void kakao()
	{

	}

	/// <summary>
	/// Hiding the object is the whole close; anything already written to PlayerPrefs stays saved.
	/// </summary>
	private void close()
	{
		gameObject.SetActive(false);
	}
}
