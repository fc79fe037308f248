// Stand-in for Unity's Android bridge (AndroidJavaClass/AndroidJavaObject) and the app store behind
// it. The store answers every in-app purchase unpaid: the "SystemManager" object gets
// OnInAppBuyComplate with a failed result and no receipt.
using UnityEngine;

public class AndroidJavaObject
{
	public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }

	public void Call(string methodName, int arg)
	{
		if (methodName != "BuyInAppItem") return;
		GameObject manager = GameObject.Find("SystemManager");
		if (manager != null) manager.SendMessage("OnInAppBuyComplate", "{\"result\":false}||", SendMessageOptions.DontRequireReceiver);
	}
}

public class AndroidJavaClass : AndroidJavaObject
{
	public AndroidJavaClass() { }
	public AndroidJavaClass(string className) { }
}
