/*
 * Sets up one shop boost slot from a string array: the type key in the first entry picks which of
 * the five icon sets to show, and later entries fill the labels. close hides the first two objects
 * of every icon set and clears the title.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoostSlot : MonoBehaviour {

	public UILabel mTitle;
	public UILabel mPriceLabel;
	
	public GameObject[] mMagnetic; 
	public GameObject[] mDemageUp; 
	public GameObject[] mLifeHealCan; 
	public GameObject[] mGoldUp; 
	public GameObject[] mSpecRecover;
	
	public UILabel mDiscLabel;
	
	string mId;
	
	/// <summary>
	/// Expects at least six entries: 0 is the type key, 2 the title, 3 the description and 5 the
	/// price. An unknown key shows no icon but still fills the labels.
	/// </summary>
	public void SetSlot(string[] info) {
		
		switch(info[0]) {
		case "Demage": mDemageUp[0].SetActive(true); break;
		case "Magnetic": mMagnetic[0].SetActive(true); break;
		case "Recover": mLifeHealCan[0].SetActive(true); break;
		case "Gold": mGoldUp[0].SetActive(true); break;
		case "Spec": mSpecRecover[0].SetActive(true); break;
		}
		
		mTitle.text = info[2];
		mPriceLabel.text = info[5];
		mDiscLabel.text = info[3];
		// Joins type and entry 1, so {"Gold", "2", ...} gives "Gold_2".
		mId = info[0] + "_" + info[1];
		
	}
	
	static Dictionary<string, int> mIdSet;
	
	/// <summary>
	/// Each icon array needs at least two elements. The price and description labels keep their old
	/// text.
	/// </summary>
	public void close() {
		mMagnetic[0].SetActive(false);
		mMagnetic[1].SetActive(false);
		
		mDemageUp[0].SetActive(false);
		mDemageUp[1].SetActive(false);
		
		mLifeHealCan[0].SetActive(false);
		mLifeHealCan[1].SetActive(false);
		
		mGoldUp[0].SetActive(false);
		mGoldUp[1].SetActive(false);
		
		mSpecRecover[0].SetActive(false);
		mSpecRecover[1].SetActive(false);
		
		mTitle.text = "";
	}
}
