// Stand-in for the GoogleAnalytics Unity script (an analytics service): keeps the events it is
// given and prints them on Dispatch; nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public class GAEvent
{
	readonly string mCategory, mAction;
	public GAEvent(string category, string action) { mCategory = category; mAction = action; }
	public override string ToString() { return "event " + mCategory + "/" + mAction; }
}

public class GAPurchaseItem
{
	readonly string mSku, mName;
	readonly decimal mPrice;
	public GAPurchaseItem(string sku, string productName, decimal price) { mSku = sku; mName = productName; mPrice = price; }
	public override string ToString() { return "purchase " + mSku + " (" + mName + ") " + mPrice; }
}

[StandIn]
public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;
	readonly List<object> mPending = new List<object>();

	void Awake() { instance = this; }

	public void Add(GAEvent e) { mPending.Add(e); }
	public void Add(GAPurchaseItem item) { mPending.Add(item); }

	public void Dispatch()
	{
		foreach (object hit in mPending) Debug.Log("[GoogleAnalytics] " + hit);
		mPending.Clear();
	}
}
