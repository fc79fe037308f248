/*
 * Level-up popup that pops in with a scale tween and, when closed, sends a stored method name to
 * MainLoop's object.
 */
using UnityEngine;

public class LevelUp : MonoBehaviour {
	public UILabel mLvLabel;
	public UILabel mGoldLabel;
	public UILabel mPointLabel;
	
	public MainLoop mMain;
	public string mMethod;
	public UISprite mBg;

	// Use this for initialization
	public void SetLevelUp(string method) {
		mMethod = method;
		// Starts at 0.8 scale and bounces out to 1.2 over 0.3 seconds.
		transform.localScale = new Vector3(.8f, .8f, 1);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1), "easetype", iTween.EaseType.easeOutElastic, "time", .3f));
		
		gameObject.SetActive(true);
		
		mLvLabel.text = "";
		mGoldLabel.text = "300";
		mPointLabel.text = "1%";
	}
	
	/// <summary>
	/// SetLevelUp must run first, so that mMethod names a method on mMain's object.
	/// </summary>
	void close() {
		gameObject.SetActive(false);
		mMain.gameObject.SendMessage(mMethod);
	}
}
