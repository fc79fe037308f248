using UnityEngine;
using System.Collections.Generic;

public class MyGage : MonoBehaviour {

    public MainLoop mMain;
    public UILabel mHpLabel;
    public UILabel mScoreLabel;
    public UILabel mWaveLabel;
    public UILabel mGoldLabel;
    public ItemSlot[] mItemSlot;
    public ItemSlot mShieldSlot;
    private float mFullLife;
        
    public GameObject[] mKalel;
    public GameObject[] mVictor;
    public GameObject[] mLilly;
    private List<string> mItem = new List<string>();

    private List<GameObject> mSlotPrefab = new List<GameObject>();
    public UISprite mGage;
    public Transform mSlotSpot;
    
    public void SetGage(float life, int chid, int cid)
    {
        mFullLife = life;
        mHpLabel.text = life + "/" + mFullLife;
        mGage.fillAmount = 1f;
        switch(chid)
        {
            case 1:
                mKalel[cid-1].SetActive(true);
                break;
            case 2:
                mVictor[cid-1].SetActive(true);
                break;
            case 3:
                mLilly[cid-1].SetActive(true);
                break;
        }
    }
    public void SetLife(float life)
    {
        if (life <= 0)
            life = 0;
        mHpLabel.text = (int)life  + "/" + mFullLife;
        mGage.fillAmount = life / mFullLife;
    }
    public void SetWave(int wave)
    {
        string mytxt = wave < 10 ? "0" + wave : wave.ToString();
        mWaveLabel.text = mytxt;
    }
    public void SetGold(int gold)
    {
        mGoldLabel.text = gold.ToString();
    }
    public void SetScore()
    {
        GameDB mDb = GlobalManager.instance.mGameDB;
        mDb.mGameScore = (mDb.mDestroyFloor * 5) + (mDb.mDestroyRobot * 3) + (mDb.mCritical * 5) + (mDb.mMaxCombo * 10) + (mDb.mMaxMegaSlash * 15);
        mScoreLabel.text = GlobalManager.instance.mGameDB.mGameScore.ToString();
    }

    public void SetItem()
    {
        mItem.Clear();
        if (GlobalManager.instance.mShopDB.LastSpurt)
        {
            mItem.Add("Spurt");
        }
        if (GlobalManager.instance.mShopDB.GoldUp)
        {
            mItem.Add("Gold");
        }
        if (GlobalManager.instance.mShopDB.Shield)
        {
            mItem.Add("Shield");
        }
        if (GlobalManager.instance.mShopDB.SuperJump)
        {
            mItem.Add("SuperJump");
        }
        if (GlobalManager.instance.mShopDB.DemageUp)
        {

        }
        if (GlobalManager.instance.mShopDB.Magnetic)
        {

        }
        if (GlobalManager.instance.mShopDB.EnergyCan)
        {
            mItem.Add("Can");
        }
        displayItem();
    }
    private void displayItem()
    {
        int m = 0;
        foreach (string s in mItem)
        {
            GameObject mObj = Slot_Prefab("UI/itemSlot", mSlotSpot);
            mObj.transform.localPosition = new Vector3(m*66, 0, 0);
            mObj.transform.localScale = new Vector3(0.751862f, 0.751862f, 1f);
            ItemSlot mSlot = mObj.GetComponent<ItemSlot>();
            mSlot.SetSlot(s);
            if (s == "Shield" && !GameManager.IsShield)
            {
                mShieldSlot = mSlot;
                mSlot.SetCounter(this, 2);
                GameManager.IsShield = true;
                mMain.mCharacterControl.mShield.SetActive(true);
            }
            m++;
        }
    }

    public ItemSlot PushItem(string id)
    {
        GameObject mObj;
        if(!mItem.Contains(id))
        {
            mItem.Add(id);
            mObj = Slot_Prefab("UI/itemSlot", mSlotSpot);
            mObj.transform.localPosition = new Vector3((mSlotSpot.childCount - 1) * 66, 0, 0);
        }
        else
        {
            mObj = mSlotSpot.GetChild(mItem.IndexOf(id)).gameObject;
        }
        mObj.transform.localScale = new Vector3(0.751862f, 0.751862f, 1f);
        
        ItemSlot mSlot = mObj.GetComponent<ItemSlot>();
        mSlot.SetSlot(id);
        if(id == "Shield")
        {
            mShieldSlot = mSlot;
        }
        return mSlot;
    }
    public void RemoveItem(string id)
    {
        if (mItem.Contains(id))
        {
            mSlotSpot.GetChild(mItem.IndexOf(id)).gameObject.SetActive(false);
            mSlotSpot.GetChild(mItem.IndexOf(id)).parent = null;
            Debug.Log("remove : " + id);
            mItem.Remove(id);
            if(id == "Shield")
            {
                mMain.mCharacterControl.mShield.SetActive(false);
            }
            int mSCount = mSlotSpot.childCount;
            int m = 0;
            for (int j = 0; j < mSCount; j++)
            {
                Transform mTrans = mSlotSpot.GetChild(j);
                if (mTrans.gameObject.activeSelf)
                {
                    mTrans.localPosition = new Vector3(m * 66, 0, 0);
                    m++;
                }
            }
        }
    }
    public GameObject Slot_Prefab(string name, Transform parent)
    {
        GameObject mObj = null;
        foreach (GameObject obj in mSlotPrefab)
        {
            if (!obj.activeSelf)
            {
                mObj = obj;
                break;
            }
        }

        if (mObj == null)
        {
            mObj = loadPrefab(name);
            mSlotPrefab.Add(mObj);            
        }
        mObj.transform.parent = parent;
        mObj.SetActive(true);
        return mObj;
    }
    private GameObject loadPrefab(string url)
    {
        GameObject mObj = Resources.Load("Prefab/" + url) as GameObject;
        GameObject tempname = Instantiate(mObj) as GameObject;
        return tempname;
    }
}
