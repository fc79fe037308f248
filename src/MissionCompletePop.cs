/*
 * Shows one popup per pending completed mission, taking ids from the end of
 * mGameDB.mMissionCompleting and reading title, description, reward type and count from mission
 * JSON. The id, reward type and count are kept in fields between showing and confirming. On
 * confirm it moves the id from the pending list to the completed list without duplicating it and
 * credits the reward. It then calls CheckMission again, so popups follow one after another until
 * the pending list is empty.
 */
using UnityEngine;

public class MissionCompletePop : MonoBehaviour 
{
	public MainLoop mMain;
    public UILabel mMission;
    public UILabel mDisc;
    public GameObject[] mGifts;
    public UILabel mGiftCount;
    public GameObject mDim;
    private string id;
    private int missionCompletingLength;
    private string mGift;
    private int mGCount;

	public bool CheckMission(MainLoop main) 
    {
        mMain = main;
        // An empty pending list shows nothing and returns false.
        missionCompletingLength = GlobalManager.instance.mGameDB.mMissionCompleting.Count;
        if (missionCompletingLength == 0)
        {
            return false;
        }
        // Takes the last entry, so the most recently added mission is shown first.
        id = GlobalManager.instance.mGameDB.mMissionCompleting[missionCompletingLength - 1];
        // The JSON entry must provide title, disc, type and count.
        JSONObject mission = GlobalManager.instance.mMissionData.GetJSONObject(id);
        SetMissionPop(mission.GetString("title"), mission.GetString("disc"), mission.GetString("type"), mission.GetInt("count"));

        return true; 
	}
    public void SetMissionPop(string mission, string disc, string gift, int count)
    {
        // Grows from 0.9 to full size over 0.15 seconds.
        base.gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
        iTween.ScaleTo(base.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "easetype", iTween.EaseType.easeOutQuart, "time", 0.15f));
        GlobalManager.instance.SetLoading(false, false);
        mDim.SetActive(true);
        base.gameObject.SetActive(true);
        visibleControl(this.gameObject, true);
        mGift = gift;
        mMission.text = mission;
        mDisc.text = disc;
        // Only the gift object whose name matches the type is switched on; the others keep their
        // current state.
        findGift(gift);
        mGCount = count;
        mGiftCount.text = "+" + count;
    }
    void callServer()
    {
        GlobalManager.instance.SetLoading(true, false);
        OnSendComplete(true);
    }
    public void OnSendComplete(bool type)
    {
        GlobalManager.instance.SetLoading(false, false);
        mDim.SetActive(false);
        // Remove drops only the first matching entry, so a duplicated id would stay pending.
        if(GlobalManager.instance.mGameDB.mMissionCompleting.Contains(id))
        {
            GlobalManager.instance.mGameDB.mMissionCompleting.Remove(id);
        }
        if(!GlobalManager.instance.mGameDB.mMissionCompletedData.Contains(id))
        {
            GlobalManager.instance.mGameDB.mMissionCompletedData.Add(id);
        }
        // Item0 to Item3 index into mItems. An unrecognised type grants nothing, though the
        // mission is still marked completed.
        switch(mGift)
        {
            case "Can":
                GlobalManager.instance.mGameDB.mUserCan += mGCount;
                break;
            case "Gold":
                GlobalManager.instance.mGameDB.mUserGold += mGCount;
                break;
            case "Crystal":
                GlobalManager.instance.mGameDB.mUserCrystal += mGCount;
                break;  
            case "Item0":
                GlobalManager.instance.mGameDB.mItems[0] += mGCount;
                break;
            case "Item1":
                GlobalManager.instance.mGameDB.mItems[1] += mGCount;
                break;
            case "Item2":
                GlobalManager.instance.mGameDB.mItems[2] += mGCount;
                break;
            case "Item3":
                GlobalManager.instance.mGameDB.mItems[3] += mGCount;
                break;
        }
        visibleControl(this.gameObject, false);
        // Re-checking shows the next pending mission. When none remain it returns false and the
        // popup stays hidden.
        bool m = CheckMission(mMain);
        if (!m)
        { 
        }
        if (!type) { }
    }
    private void visibleControl(GameObject obj, bool type)
    {
        // Only direct children change; the root's own active state is set in SetMissionPop.
        int childCount = obj.transform.childCount;

        for (int i = 0; i < childCount; i++)
        {
            obj.transform.GetChild(i).gameObject.SetActive(type);
        }
    }
    private void findGift(string type)
    {
        // Stops at the first match, so a duplicate name is never activated.
        foreach (GameObject m in mGifts)
        {
            if (m.name == type)
            {
                m.SetActive(true);
                break;
            }
        }
    }
}
