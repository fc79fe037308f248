/*
 * Shows the record popup only when this game's score beats the user's stored score, and reports
 * whether it did. Confirming shows loading, then at once completes: it hides the dim and popup and
 * asks MainLoop to show results.
 */
using UnityEngine;

public class MaxRecordPop : MonoBehaviour 
{
    public MainLoop mMain;
    public UILabel mFloor;
    public UILabel mGold;
    public UILabel mScore;
    public GameObject mDim;
    public UIButtonMessage mOkBtn;

	public bool CheckMaxRecord (MainLoop main) 
    {
        mMain = main;
        // The score must be strictly higher; an equal score shows nothing and returns false.
        if(GlobalManager.instance.mGameDB.mGameScore > GlobalManager.instance.mUserDB.Score)
        {
            SetMaxRecordPop();
            return true; 
        }
        return false; 
	}
    public void SetMaxRecordPop()
    {
        GlobalManager.instance.SetLoading(false, false);
        visibleControl(this.gameObject, true);
        mDim.SetActive(true);
        mFloor.text = GlobalManager.instance.mGameDB.mDestroyFloor.ToString();
        mScore.text = GlobalManager.instance.mGameDB.mTotalPoint.ToString();
    }

    void callServer()
    {
        GlobalManager.instance.SetLoading(true, true);
        // No request is made here; completion is called straight away with success.
        OnSendCompelete(true);
    }
    public void OnSendCompelete(bool type)
    {
        GlobalManager.instance.SetLoading(false, false);
        mDim.SetActive(false);
        // Results are requested before the popup is hidden.
        mMain.SetResult();
        visibleControl(this.gameObject, false);
        if (!type) { }
    }
    private void visibleControl(GameObject obj, bool type)
    {
        // Only direct children are toggled, along with the object itself.
        int childCount = obj.transform.childCount;
        obj.SetActive(type);
        for (int i = 0; i < childCount; i++)
        {
            obj.transform.GetChild(i).gameObject.SetActive(type);
        }
    }
}
