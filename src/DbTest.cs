/*
 * Unity on-screen test panel that drives the Server component on the same GameObject and logs its
 * replies. Its buttons delete the local data.bytes file or call Login, GetLevelData and
 * SendPurchase, passing this GameObject and a handler method's name. The On* handlers just log the
 * JSONObject they receive.
 */
using System.IO;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class DbTest : MonoBehaviour
{
    private Server mServer;
    public int ItemId = 7;

    void Awake()
    {
        // GetComponent yields null when this GameObject has no Server, and the Login, LevelData
        // and purchase buttons then throw on mServer.
        mServer = this.gameObject.GetComponent<Server>();
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(10.0f, 10.0f, 150.0f, 30.0f), "DeleteDB"))
        {
            // FileInfo.Delete does nothing when the file is absent, so pressing this button again
            // does not throw.
            FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "/data.bytes");
            fileInfo.Delete();
        }

        // This button is 230 tall, covering y 50 to 280, so the next row starts at 290.
        if (GUI.Button(new Rect(10.0f, 50.0f, 150.0f, 230.0f), "Login"))
        {
            mServer.Login(this.gameObject, "OnLogin");
        }

        Rect r = new Rect(10.0f, 290.0f, 150.0f, 30.0f);
        if (GUI.Button(r, "LevelData"))
        {
            mServer.GetLevelData(this.gameObject, "OnLevelData");
        }

        r.y = 330.0f;
        if (GUI.Button(r, "Send SendPurchase"))
        {
            mServer.SendPurchase(this.gameObject, "OnPurchase",
"{\"orderId\":\"ORDER_ID_PLACEHOLDER\",\"packageName\":\"com.example.mmo\",\"productId\":\"com.example.mmo.cash10\",\"purchaseTime\":1360823107000,\"purchaseState\":0,\"purchaseToken\":\"PURCHASE_TOKEN_PLACEHOLDER\"}",
@"SIGNATURE_PLACEHOLDER");
        }
    }

    void OnLogin(JSONObject g)
    {
        Debug.Log("hhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhh");
        Debug.Log("OnLogin: " + g.ToString());
    }

    void OnFriends(JSONObject info)
    {
        Debug.Log("OnFriends :" + info.ToString());
    }

    void OnGradeInfo(JSONObject infos)
    {
        Debug.Log("OnGradeInfo : " + infos.ToString());
    }

    void OnBuyInApp(JSONObject info)
    {
        Debug.Log("OnBuyInApp : " + info.ToString());
    }

    void OnBuyItem(JSONObject info)
    {
        Debug.Log("OnBuyItem : " + info.ToString());
    }

    void OnDailyBonus(JSONObject info)
    {
        Debug.Log("OnDailyBonus : " + info.ToString());
    }

    void OnLevelData(JSONObject info)
    {
        Debug.Log("OnLevelData:" + info.ToString());
    }

    void OnPurchase(JSONObject obj)
    {
        Debug.Log("OnPurchase:" + obj.ToString());
    }
}
