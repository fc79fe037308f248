/*
 * Runs the startup screen. It hides the loading indicator and starts background music at half
 * volume when the saved setting is missing or "On", then logs in as a guest. On the first launch
 * it saves the user as "old"; on later launches it hides both login buttons first. UIButtonMessage
 * callbacks are wired by method name to KaKao and Guest.
 */
using UnityEngine;

public class Main : MonoBehaviour {
	public UIButtonMessage mKakao;
	public UIButtonMessage mGuest;

	bool isNewUser = true;

	void Start() {
		if( GlobalManager.instance != null ) {
			// Guest, called later in Start, turns loading back on just before logging in.
			GlobalManager.instance.SetLoading( false );
		}

		// BGM
		string BGM = PlayerPrefs.GetString( "Slash/Test/BGM" );
		if( string.IsNullOrEmpty( BGM ) || BGM == "On" ) {
			GlobalManager.instance.mBGM.PlayBGM();
			GlobalManager.instance.mBGM.SetVolume( 0.5f );
		}

		// 사용자 체크 뉴 or 올드
		string UserType = PlayerPrefs.GetString( "Slash/Test/UserLogin" );
		// A missing key counts as a new user, and "old" is saved before Guest runs so the next
		// launch takes the else branch.
		if( string.IsNullOrEmpty (UserType) || UserType != "old" ) {
			// 뉴
			PlayerPrefs.SetString( "Slash/Test/UserLogin", "old" );
			Guest();
		} else {
			// 올드
			// 카카오 버튼 비활성
			mKakao.gameObject.SetActive( false );
			mGuest.gameObject.SetActive( false );
			Guest();
		}


		// These names are assigned after the guest login has already started. For returning users
		// both buttons are hidden, so in practice only new users can use them.
		mKakao.functionName = "KaKao";
		mGuest.functionName = "Guest";
	}
	void KaKao() {
		// 현재 Kakao 서비스를 Stop 하고 있다.
		GlobalManager.instance.mNormalPop.SetNormalPop( "카카오 준비 중", "카카오 준비 중 입니다.", true, string.Empty, Localization.instance.Get( "Ok" ), gameObject, new string[] { string.Empty, string.Empty }, string.Empty );

		// ★★★★★★ FirstMission_CompletingList 추가 : Kakao 로그인
		if( GlobalManager.instance.mGameDB.mMissionCompletedData.Contains( "a" ) ) {
			Debug.Log( "이미 처리된 미션입니다." );
		} else {
			// Mission "a" is queued only when it is not already completed and not already pending,
			// so it is never added twice.
			if( !GlobalManager.instance.mGameDB.mMissionCompleting.Contains( "a" ) ) {
				GlobalManager.instance.mGameDB.mMissionCompleting.Add( "a" );
			}
		}
	}
	void Guest() {
		Debug.Log( "Gueset" );
		if( GlobalManager.instance != null ) {
			GlobalManager.instance.SetLoading( true );
		}

		GlobalManager.instance.Login();
	}
}
