/*
 * A single shop slot. SetSlot writes the title and price labels and shows or hides the hot and
 * bonus tabs. It always sets the bonus text, even when the bonus tab is hidden; BuyPop passes "0"
 * in that case.
 */
using UnityEngine;

public class BuySlot : MonoBehaviour 
{
    public UILabel mTitle;
    public UILabel mPrice;
    public UILabel mBonusPrice;

    public GameObject mHotTab;
    public GameObject mBonusTab;

    public UISprite mDisc;
    public UISprite mPack;

    public void SetSlot(string title, string price, bool ishot, bool isbonus, string bonusprice)
    {
        mTitle.text = title;
        mPrice.text = price;

        if (ishot)
            mHotTab.SetActive(true);
        else
            mHotTab.SetActive(false);

        if (isbonus)
            mBonusTab.SetActive(true);
        else
            mBonusTab.SetActive(false);

        mBonusPrice.text = bonusprice;
    }
}
