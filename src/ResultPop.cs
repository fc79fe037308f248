/*
 * Shows the end-of-game result popup from the shared game database, updates the stored best floor
 * and the player's gold, and wires its two buttons to methods that load the lobby scene.
 */
using UnityEngine;

public class ResultPop : MonoBehaviour {

	public UILabel mFloor;
	public UILabel mBuild;
	public UILabel mCombo;
	public UILabel mTotal;
	public UILabel mGold;
	public UILabel mMaxFloor;
	public UILabel mLabelMaximumDestroyedFloors;
	public UILabel mLabelTotalDestroyedFloors;
	public UILabel mLabelDestroyedBuildings;
	public UILabel mLabelMaximumCombos;
	public UILabel mLabelGold;
	public UIButtonMessage mLobby;
	public UIButtonMessage mRestart;
	public GameObject mDim;

	public UISprite mBg;

	public void SetResultPop() {
		GlobalManager.instance.SetLoading(false);
		visibleControl(this.gameObject, true);
		
		// mMaxFloor shows the best floor stored before this game, while the saved value becomes
		// the larger of that and this game's destroyed floors; stored 12 with 15 destroyed saves
		// 15 but shows 12.
		int maxFloor = PlayerPrefs.GetInt("MS_MaxFloor");
		PlayerPrefs.SetInt("MS_MaxFloor", Mathf.Max(maxFloor, GlobalManager.instance.mGameDB.mDestroyFloor));
		mFloor.text = GlobalManager.instance.mGameDB.mDestroyFloor.ToString();
		mMaxFloor.text = maxFloor.ToString();
		mBuild.text = GlobalManager.instance.mGameDB.mDestroyBuilding.ToString();
		mCombo.text = GlobalManager.instance.mGameDB.mMaxCombo.ToString();
		mTotal.text = GlobalManager.instance.mGameDB.mGameScore.ToString();

		GlobalManager.instance.mGameDB.mGetGold = GlobalManager.instance.mGameDB.mGameScore;

		mGold.text = GlobalManager.instance.mGameDB.mMaxGem.ToString();
		// Each call adds mMaxGem to mUserGold again.
		GlobalManager.instance.mGameDB.mUserGold += GlobalManager.instance.mGameDB.mMaxGem;;

		// The buttons call these methods by name, so renaming goLobby or restartGame breaks them.
		mLobby.target = this.gameObject;
		mLobby.functionName = "goLobby";
		mRestart.target = this.gameObject;
		mRestart.functionName = "restartGame";

		mLabelMaximumDestroyedFloors.text = getLoc("G_MaximumDestroyedFloors");
		mLabelTotalDestroyedFloors.text = getLoc("G_TotalDestroyedFloors");
		mLabelDestroyedBuildings.text = getLoc("G_DestroyedBuildings");
		mLabelMaximumCombos.text = getLoc("G_MaximumCombos");
		mLabelGold.text = getLoc("G_Gold");
	}

	void goLobby() {
		GlobalManager.instance.SetLoading(true);
		Application.LoadLevelAsync("Lobby");
		GlobalManager.instance.mBGM.PlayBGM();
		GlobalManager.instance.mBGM.SetVolume(1f);
	}

	void restartGame() {
		GlobalManager.instance.SetLoading(true);
		// Same as goLobby, except that this flag is set before the lobby loads.
		GlobalManager.instance.IsGameToReady = true;
		Application.LoadLevelAsync("Lobby");
		GlobalManager.instance.mBGM.PlayBGM();
		GlobalManager.instance.mBGM.SetVolume(1f);
	}

	void close() {
		visibleControl(this.gameObject, false);
		mDim.SetActive(false);
	}

	/// <summary>
	/// Sets the object and each direct child to the same active state; deeper descendants are not
	/// touched.
	/// </summary>
	void visibleControl(GameObject obj, bool type) {
		
		int count = obj.transform.childCount;
		obj.SetActive(type);
		
		for(int i=0; i<count; i++)
		{
			obj.transform.GetChild(i).gameObject.SetActive(type);
		}
		
	}
	private string getLoc(string key)
	{
		return Localization.instance.Get(key);
	}
}
