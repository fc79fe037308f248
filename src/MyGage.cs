/*
 * Drives the in-game HUD: the HP bar and label, wave, gold and score labels, the character
 * portrait and a row of item slots. Slots are pooled objects under mSlotSpot. Their order must
 * match mItem, because PushItem and RemoveItem look slots up by list index. SetGage must run
 * before SetLife, since it records the full life value.
 */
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
        // Both sides come from life, so the label starts full, e.g. "500/500".
        mHpLabel.text = life + "/" + mFullLife;
        mGage.fillAmount = 1f;
        switch(chid)
        {
            case 1:
                // cid is 1-based, so cid 1 shows element 0; a chid outside 1 to 3 shows no
                // portrait.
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
        // The current value is truncated for display and negatives are clamped to 0, so the fill
        // stays between 0 and full.
        mHpLabel.text = (int)life  + "/" + mFullLife;
        mGage.fillAmount = life / mFullLife;
    }
    public void SetWave(int wave)
    {
        // Pads to two digits: 7 shows "07", while 12 shows "12".
        string text = wave < 10 ? "0" + wave : wave.ToString();
        mWaveLabel.text = text;
    }
    public void SetGold(int gold)
    {
        mGoldLabel.text = gold.ToString();
    }
    public void SetScore()
    {
        GameDB db = GlobalManager.instance.mGameDB;
        // Example: 10 floors, 4 robots, 2 criticals, max combo 3 and 1 mega slash give 50 + 12 +
        // 10 + 30 + 15 = 117.
        db.mGameScore = (db.mDestroyFloor * 5) + (db.mDestroyRobot * 3) + (db.mCritical * 5) + (db.mMaxCombo * 10) + (db.mMaxMegaSlash * 15);
        mScoreLabel.text = GlobalManager.instance.mGameDB.mGameScore.ToString();
    }

    public void SetItem()
    {
        // Rebuilds the list from the shop purchase flags. DemageUp and Magnetic add no slot.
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
            GameObject slotObject = Slot_Prefab("UI/itemSlot", mSlotSpot);
            // Slots sit 66 units apart, so the third item is at x = 132.
            slotObject.transform.localPosition = new Vector3(m*66, 0, 0);
            slotObject.transform.localScale = new Vector3(0.751862f, 0.751862f, 1f);
            ItemSlot slot = slotObject.GetComponent<ItemSlot>();
            slot.SetSlot(s);
            // The shield is set up only while GameManager.IsShield is false. It gets a counter of
            // 2 and turns on the character's shield effect.
            if (s == "Shield" && !GameManager.IsShield)
            {
                mShieldSlot = slot;
                slot.SetCounter(this, 2);
                GameManager.IsShield = true;
                mMain.mCharacterControl.mShield.SetActive(true);
            }
            m++;
        }
    }

    public ItemSlot PushItem(string id)
    {
        GameObject slotObject;
        if(!mItem.Contains(id))
        {
            mItem.Add(id);
            slotObject = Slot_Prefab("UI/itemSlot", mSlotSpot);
            // childCount already includes the new slot: with two existing slots it lands at 132.
            slotObject.transform.localPosition = new Vector3((mSlotSpot.childCount - 1) * 66, 0, 0);
        }
        else
        {
            // The list index doubles as the child index, which holds only while every slot in
            // mSlotSpot matches mItem's order.
            slotObject = mSlotSpot.GetChild(mItem.IndexOf(id)).gameObject;
        }
        slotObject.transform.localScale = new Vector3(0.751862f, 0.751862f, 1f);
        
        ItemSlot slot = slotObject.GetComponent<ItemSlot>();
        slot.SetSlot(id);
        if(id == "Shield")
        {
            mShieldSlot = slot;
        }
        return slot;
    }
    public void RemoveItem(string id)
    {
        if (mItem.Contains(id))
        {
            // The slot is deactivated and detached, which returns it to the pool and keeps the
            // remaining children aligned with mItem.
            mSlotSpot.GetChild(mItem.IndexOf(id)).gameObject.SetActive(false);
            mSlotSpot.GetChild(mItem.IndexOf(id)).parent = null;
            Debug.Log("remove : " + id);
            mItem.Remove(id);
            if(id == "Shield")
            {
                mMain.mCharacterControl.mShield.SetActive(false);
            }
            int childCount = mSlotSpot.childCount;
            int m = 0;
            // Repacks the remaining active slots at 0, 66, 132 and so on, closing the gap.
            for (int j = 0; j < childCount; j++)
            {
                Transform child = mSlotSpot.GetChild(j);
                if (child.gameObject.activeSelf)
                {
                    child.localPosition = new Vector3(m * 66, 0, 0);
                    m++;
                }
            }
        }
    }
    public GameObject Slot_Prefab(string name, Transform parent)
    {
        GameObject slotObject = null;
        // Reuses the first inactive pooled object. A new instance is created only when every
        // pooled slot is in use.
        foreach (GameObject obj in mSlotPrefab)
        {
            if (!obj.activeSelf)
            {
                slotObject = obj;
                break;
            }
        }

        if (slotObject == null)
        {
            slotObject = loadPrefab(name);
            mSlotPrefab.Add(slotObject);            
        }
        // Callers set localPosition afterwards, since reparenting keeps the old world position.
        slotObject.transform.parent = parent;
        slotObject.SetActive(true);
        return slotObject;
    }
    private GameObject loadPrefab(string url)
    {
        // The path is relative to Resources/Prefab, e.g. "UI/itemSlot" loads "Prefab/UI/itemSlot".
        GameObject prefab = Resources.Load("Prefab/" + url) as GameObject;
        GameObject obj = Instantiate(prefab) as GameObject;
        return obj;
    }
}
