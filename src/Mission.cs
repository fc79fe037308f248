/*
 * Shows a mission panel with an elastic pop-in and a fixed reward of 300. Closing hides it and
 * sends the stored method name to MainLoop's GameObject.
 */
using UnityEngine;

public class Mission : MonoBehaviour {

    public UILabel mMissionLabel;
    public UILabel mGoldLabel;
    public MainLoop mMain;
    public string mMethod;
    
    public void SetMission(string method)
    {
        mMethod = method;
        transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "easetype", iTween.EaseType.easeOutElastic, "time", 0.3f));
        gameObject.SetActive(true);
        mMissionLabel.text = string.Empty;
        mGoldLabel.text = "300";
    }
    void close()
    {
        this.gameObject.SetActive(false);
        // SendMessage needs a method by that name on a component of mMain's GameObject.
        mMain.gameObject.SendMessage(mMethod);
    }
}
