/*
 * Stays alive across scene loads and quits the app on Escape. It also links in-app purchases to
 * the Android side: BuyInApp calls a method on the current Java activity. The purchase result then
 * comes back as a text message, and it is checked by the game server's CheckPurchase. Finally the
 * outcome goes to the buy popup through OnInAppBuyCompleteLocal.
 */
using UnityEngine;

public class SystemManager : MonoBehaviour {
	void Start () {
		DontDestroyOnLoad (gameObject);
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();	
		}
	}

	public void BuyInApp(int itemIndex) {
		AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("BuyInAppItem", itemIndex);

	}
	
	public void OnInAppBuyCompleteLocal(bool result, string originalData, string signatureData) {	// 인앱 결제 완료 시 Local서버에서 보냄	
		if (result == true) {
			GlobalManager.instance.mBuyPop.OnBuyCompleteLocal (true, originalData, signatureData);
		}
		else {
			GlobalManager.instance.mBuyPop.OnBuyCompleteLocal(false, originalData, signatureData);
		}
	}

	public void OnInAppBuyComplate(string result) {	// Local서버에서 저장된 정보 체크, 구글 인증 서버로부터 결과 Callback
		Debug.Log("OnInAppBuyComplete is called from Android");

		// The result is expected as "json|originalData|signature", so it needs at least three
		// pipe-separated parts.
		string[] array = result.Split('|');
		JSONObject jo = new JSONObject(array[0]);
		
		// Verify Process
		string originalData = array[1];
		string signatureData = array[2];

		// The JSON "result" flag is read only after the server check passes. A failed check
		// reports failure whatever the flag says.
		if (GlobalManager.instance.mServer.CheckPurchase(originalData, signatureData)) {
			bool isSuccess = jo.GetBoolean("result");
			
			Debug.Log("성공 여부 : " + isSuccess);
			
			OnInAppBuyCompleteLocal (isSuccess, originalData, signatureData);
		}
		else {
			// 구매 정보가 일치하지 않음.
			OnInAppBuyCompleteLocal (false, originalData, signatureData);
		}
	}
}
