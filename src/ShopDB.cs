/*
 * Tracks the in-game items bought for a run by id and price, along with a set of on/off upgrade
 * flags. Reset clears both the flags and the items.
 */
using UnityEngine;
using System.Collections;

public class ShopDB {
	public class ItemData {
		public int mID;
		public int mPrice;

		public ItemData (int id, int price) {
			mID = id;
			mPrice = price;
		}
	}

	// HashTable for bought Item List
	public Hashtable mBoughtItem = new Hashtable ();

	// BackUp needed
	public bool LifeUp {get;set;}
	public bool Shield {get;set;}
	public bool LastSpurt {get;set;}
	public bool SuperJump {get;set;}
	public bool Magnetic {get;set;}
	public bool DemageUp {get;set;}
	public bool EnergyCan {get;set;}
	public bool GoldUp {get;set;}
	public bool Spec {get;set;}

	public void Reset() {
		mBoughtItem.Clear();

		LifeUp = false;
		Shield = false;
		LastSpurt = false;
		SuperJump = false;
		Magnetic = false;
		DemageUp = false;
		EnergyCan = false;
		GoldUp = false;
		Spec = false;
	}

	public void BuyItem(int i, int price) {
		// Buying an id that is already held does nothing, so the first price recorded is kept.
		if (mBoughtItem.ContainsKey(i) == false) {
			ItemData data = new ItemData(i, price);
			mBoughtItem[i] = data;
		}
	}

	public void SellItem(int i) {
		if (mBoughtItem.ContainsKey(i)) {
			mBoughtItem.Remove(i);
		}
	}

	/// <summary>
	/// Adds up the price of every bought item. For example, items priced 100 and 250 give 350, and
	/// no items give 0.
	/// </summary>
	public int GetTotalItemPrice() {
		int total = 0;

		foreach(DictionaryEntry entry in mBoughtItem) {
			ItemData data = (ItemData)entry.Value;
			total += data.mPrice;
		}

		Debug.Log("인게임 아이템 총 가격 : " + total);

		return total;
	}
}
