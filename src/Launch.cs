/*
 * Boot sequence: loads the Global scene additively, shows its loading screen, then replaces the
 * scene with Main, or with mLoadScene when IsTest is set.
 */
using UnityEngine;
using System.Collections;

public class Launch : MonoBehaviour {
	public UISprite mKakao;
	public UISprite mMorph;
	public UISprite mCrucial;
	
	private UISprite mFadeSprite;
	private bool isFade = false;
	private float mStartTime;
	
	public UIPanel mClause0;
	public UIPanel mClause1;
	public UIPanel mClauseScrollBG;
	public UIButtonMessage mOkBtn;
	public UIButtonMessage mCancelBtn;
	
	public bool IsTest = false;
	public string mLoadScene = "Ingame";
	
	IEnumerator Start () {
		// Global must finish loading first, so that GlobalManager.instance finds an object on the
		// next line.
		AsyncOperation asyncGlobal = Application.LoadLevelAdditiveAsync("Global");
		yield return asyncGlobal;
		
		GlobalManager.instance.SetLoading(true, false);
		
		
		AsyncOperation asyncMain = null;
		if(!IsTest) {
			asyncMain = Application.LoadLevelAsync("Main");
		} else {
			asyncMain = Application.LoadLevelAsync(mLoadScene);
		}
	
		yield return asyncMain;
	}
	
	void Update () {
		if(!isFade) return;
		
		// Fades alpha from 1 to 0 over half a second. At 0.45 s alpha is 0.1, which meets the
		// check below and snaps it to 0.
		mFadeSprite.alpha = Mathf.Lerp(1, 0, (Time.time - mStartTime) * 2);
		if(mFadeSprite.color.a <= 0.1f) {
			mFadeSprite.alpha = 0;
			isFade = false;
		}
	}
}
