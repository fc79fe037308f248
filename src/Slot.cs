/*
 * Fills one shop row's description, count and price labels from a ShopInfo entry.
 */
using UnityEngine;

public class Slot : MonoBehaviour {
	public UILabel mDisc;
	public UILabel mCount;
	public UILabel mPrice;

	public void SetSlot(ShopData.ShopInfo info) {
		mDisc.text = info.disc;
		mCount.text = info.count.ToString ();
		mPrice.text = info.price.ToString ();
	}
}
