/*
 * Shows one shop item from a seven-entry string row and toggles its purchase. Clicking an
 * unchecked slot spends the price and registers the item in the shop database, and the next click
 * refunds it and unregisters it. The price is read back from the price label, so SetSlot must run
 * before CheckItem.
 */
using UnityEngine;

public class ShopSlot : MonoBehaviour {

	public UILabel mTitle;
	public GameObject[] mCheck;
	private bool isCheck = false;
	public UILabel mPriceLabel;

	public GameObject[] mMagnetic;
	public GameObject[] mDemageUp;
	public GameObject[] mLifeHealCan;
	public GameObject[] mGoldUp;

	public GameObject mShield;
	public GameObject mHp;
	public GameObject mLastSpurt;
	public GameObject mSuperJump;

	public string mDisc;
	public UILabel mDiscLabel;

	private string mItemName;
	private string mId;
	private int mTempPrice;

	/// <summary>
	/// Clears all icons and text first, so only the icon for info[0] shows. Types with no case
	/// here, such as "Demage", "Spec" or "Default", still set the text but show no icon. mId
	/// becomes type and level joined by an underscore, for example "Hp_0".
	/// </summary>
	public void SetSlot(string[] info) 
	{
		close();

		mItemName = info[0];
		
		switch (info[0]) 
		{
			case "Hp" : 
				mHp.SetActive(true);
				break;

			case "Shield" : 
				mShield.SetActive(true);
				break;

			case "WaveJump" : 
				mSuperJump.SetActive(true);
				break;

			case "Spurt" : 
				mLastSpurt.SetActive(true);
				break;

			case "Gold" : 
				mGoldUp[0].SetActive(true);
				break;

			case "Magnetic" : 
				mMagnetic[0].SetActive(true);
				break;

			case "Recover" : 
				mLifeHealCan[0].SetActive(true);
				break;
		}

		/**
		 * info[0] : type
		 * info[1] : level;
		 * info[2] : Name
		 * info[3] : disc
		 * info[4] : upgradeText
		 * info[5] : price
		 * info[6] : button type (puruchase, upgrade);
		 */
		mTitle.text = info[2];
		mDisc = info[3];
		mPriceLabel.text = info[5];
		mId = info[0] + "_" + info[1];
	}
	
	void upgrade() 
	{
		
	}
	
	/// <summary>
	/// Every icon array needs at least two entries. Clearing the price label leaves CheckItem with
	/// an empty string, which int.Parse rejects.
	/// </summary>
	public void close() 
	{
		mMagnetic[0].SetActive(false); 
		mMagnetic[1].SetActive(false);
		mDemageUp[0].SetActive(false); 
		mDemageUp[1].SetActive(false);
		mLifeHealCan[0].SetActive(false); 
		mLifeHealCan[1].SetActive(false);
		mGoldUp[0].SetActive(false); 
		mGoldUp[1].SetActive(false);
		
		mShield.SetActive(false); 
		mHp.SetActive(false); 
		mLastSpurt.SetActive(false); 
		mSuperJump.SetActive(false); 
		
		mTitle.text = string.Empty;
		mPriceLabel.text = string.Empty;
	}

	public void CheckItem() {
		mDiscLabel.text = mDisc;
		mTempPrice = int.Parse (mPriceLabel.text);

		// For example, with price 1000 on an unchecked slot and CheckGold(1000) false, gold drops
		// by 1000 and the check shows; clicking again adds the 1000 back.
		if (!isCheck) 
		{
			if (GlobalManager.instance.CheckGold(mTempPrice))
			{
				return;
			}

			isCheck = true;
			mCheck [1].SetActive (isCheck);

			GlobalManager.instance.mGameDB.mUserGold -= mTempPrice;
			GlobalManager.instance.Eff_Sound("UI/Coin");
		} 
		else 
		{
			isCheck = false;
			mCheck[1].SetActive(isCheck);

			GlobalManager.instance.mGameDB.mUserGold += mTempPrice;
		}

		registItem (isCheck);
		
		GlobalManager.instance.mIndicator.UpdateInfo ();
		
	}

	/// <summary>
	/// Only the four recommended types are registered, with ids Hp 1, Shield 2, Spurt 3 and
	/// WaveJump 4; any other type changes gold but sets no flag and records no item.
	/// </summary>
	private void registItem(bool type) 
	{
		switch (mItemName) 
		{
			// 체력 상승
			case "Hp" : 
				GlobalManager.instance.mShopDB.LifeUp = type;

				if (type) {
					GlobalManager.instance.mShopDB.BuyItem(1, int.Parse(mPriceLabel.text));
				} else {
					GlobalManager.instance.mShopDB.SellItem(1);
				}
				break;

			// 쉴드.
			case "Shield" : 
				GlobalManager.instance.mShopDB.Shield = type;

				if (type) {
					GlobalManager.instance.mShopDB.BuyItem (2, int.Parse (mPriceLabel.text));
				} else {
					GlobalManager.instance.mShopDB.SellItem (2);
				}
			break;

			// 슈퍼 점프.
			case "WaveJump" : 
					GlobalManager.instance.mShopDB.SuperJump = type;

					if (type) {
						GlobalManager.instance.mShopDB.BuyItem (4, int.Parse (mPriceLabel.text));
					} else {
						GlobalManager.instance.mShopDB.SellItem (4);
					}
					break;

			// 스퍼트.
			case "Spurt" : 
					GlobalManager.instance.mShopDB.LastSpurt = type;

					if (type) {
						GlobalManager.instance.mShopDB.BuyItem (3, int.Parse (mPriceLabel.text));
					} else {
						GlobalManager.instance.mShopDB.SellItem (3);
					}
					break;

		}
	}
}
