/*
 * One item icon in MyGage. SetSlot records the id and shows only the matching icon. SetTimer
 * counts seconds down on the label and removes the item at zero. SetCounter shows a hit count that
 * DecreaseCounter lowers. Removal goes through the MyGage passed to SetTimer or SetCounter, so one
 * of them must run before the countdown ends or DecreaseCounter is called.
 */
using UnityEngine;
using System.Collections;

public class ItemSlot : MonoBehaviour
{
    public UILabel     mTimeLabel;
	
    public GameObject  mSpurt;
    public GameObject  mSuperJump;
    public GameObject  mMagnetic;
    public GameObject  mDamage;
    public GameObject  mHp;
    public GameObject  mShield;
	public GameObject mDoubleGold;
	public GameObject mCan;
	public GameObject mSpec;
	
	private string mId;
	public MyGage mGage;
	private int mCount;
	
	/// <summary>
	/// Hides every icon first, so an id that matches none leaves the slot blank.
	/// </summary>
	public void SetSlot(string id)
	{
		mId = id;	
		
		mSpurt.SetActive(false);
		mSuperJump.SetActive(false);
		mMagnetic.SetActive(false);
		mDamage.SetActive(false);
		mHp.SetActive(false);
		mShield.SetActive(false);
		mDoubleGold.SetActive(false);
		mCan.SetActive(false);
		mSpec.SetActive(false);
		
		if(id == "Spurt") 	mSpurt.SetActive(true);
		else if(id == "SuperJump")	mSuperJump.SetActive(true);
		else if(id == "Magnetic")	mMagnetic.SetActive(true);
		else if(id == "Damage")		mDamage.SetActive(true);
		else if(id == "Hp")			mHp.SetActive(true);
		else if(id == "Shield")		mShield.SetActive(true);
		else if(id == "Gold")		mDoubleGold.SetActive(true);
		else if(id == "Can")		mCan.SetActive(true);
		else if(id == "Spec")		mSpec.SetActive(true);
	}
	
	/// <summary>
	/// Stopping the old countdown lets a repeat pickup restart it. Example: 15 shows 15, then 14
	/// down to 0 over 15 seconds, then removes the item.
	/// </summary>
	public void SetTimer(MyGage gage, int second)
	{
		mGage = gage;
		mTimeLabel.text = second.ToString();
		mTimeLabel.gameObject.SetActive(true);
		StopCoroutine("tictoc");
		StartCoroutine("tictoc", second);	
	}	
	
	private IEnumerator tictoc(int t)
    {
		while(t > 0)
		{
			yield return new WaitForSeconds(1.0f);
			t--;
			mTimeLabel.text = t.ToString();	
		}
		
		mGage.RemoveItem(mId);
		
	}
	
	/// <summary>
	/// Stops any running countdown so a timer left from earlier can't remove this slot.
	/// </summary>
	public void SetCounter(MyGage gage, int count)
	{
		mGage = gage;
		mCount = count;
		mTimeLabel.text = count.ToString();
		mTimeLabel.gameObject.SetActive(true);
		StopCoroutine("tictoc");
	}	
	
	/// <summary>
	/// Removal and clearing the shield flag happen only when the count is exactly 0. For example, a
	/// count of 2 is removed on the second call.
	/// </summary>
	public void DecreaseCounter()
	{
		mCount--;
		mTimeLabel.text = mCount.ToString();
		if(mCount == 0)
		{
            GameManager.IsShield = false;
            StopCoroutine("tictoc");
			mGage.RemoveItem(mId);
		}
	}
	
	public void RemoveCounter()
	{
		StopCoroutine("tictoc");
	}
}
