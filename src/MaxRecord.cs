/*
 * Pops up a new-record panel with an elastic scale from 0.8 to 1.2 and plays its sound. It fills
 * the floor, gem and score labels from the game database. On close it hides itself and passes the
 * stored method name on to mBeatFriend.
 */
using UnityEngine;

public class MaxRecord : MonoBehaviour {

    public BeatFriend mBeatFriend;
    public UILabel mBuildingLabel;
    public UILabel mPointLabel;
    public UILabel mTotalPointLabel;
    public MainLoop mMain;
    public string mMethod;
    public UISprite mBg;
    public void SetMaxRecord(MainLoop main, string method)
    {
        mMain = main;
        mMethod = method;
        transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "easetype", iTween.EaseType.easeOutElastic, "time", 0.3f));
        GlobalManager.instance.Eff_Sound("MaxRecord");
        gameObject.SetActive(true);
        // The destroyed-building count is shown with a floor unit suffix.
        mBuildingLabel.text = GlobalManager.instance.mGameDB.mDestroyBuilding + "층";
        mPointLabel.text = GlobalManager.instance.mGameDB.mMaxGem.ToString();
        // Adds thousands separators, so 1234567 becomes "1,234,567".
        mTotalPointLabel.text = string.Format("{0:#,##0}", GlobalManager.instance.mGameDB.mGameScore);
    }

    void close()
    {
        Debug.Log("maxrecord close");
        this.gameObject.SetActive(false);
        mBeatFriend.SetData(mMethod);
    }
}
