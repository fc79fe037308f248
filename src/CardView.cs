/*
 * Shows the cards from a bought pack in two stages. SetPack resets the view to one closed pack
 * with its animations held at their start. SetDetail plays those animations once through a
 * coroutine, and ViewPack then lays out the returned cards ten per page. mPackIdx picks the pack
 * art and draw count, mPageIdx picks the page, and mPackData holds the card JSON from the server.
 * Closing hides both this view and the card pack popup, then notifies the card manager.
 */
using UnityEngine;
using System.Collections;

public class CardView : MonoBehaviour 
{
    /// <summary>
    /// Cards per pack slot, in the same order as BuyPop's slots. packAnimation's delay table
    /// handles only the values 5, 10 and 30.
    /// </summary>
    private int[] cardCount = { 5, 10, 30, 5, 10, 30 };
    public enum Status
    {
        Pack = 0,
        Detail = 1
    }
    public Status mStatus;

    public GameObject mPackParent;
    public Transform[] mPacks;
    public UIButtonMessage[] mPackBtn;

    public GameObject mCardParent;
    public Card[] mCards;
    public UIButtonMessage mNextBtn;
    public UIButtonMessage mPrevBtn;
    public UIButtonMessage mInventBtn;
    public UIButtonMessage mCloseBtn;
    public UIButtonMessage mBackBtn;

    private JSONObject[] mPackData = null;

    public FadeInOut mSlashFade;
    public Animation mSlasher;
    public Animation[] mPackTop;
    public Animation mCardDraw;

    private int mPageIdx;
    private int mPackIdx;

    public MainLoop mMain;
    /// <summary>
    /// Blocks a second SetDetail while the opening plays. Only SetPack resets it.
    /// </summary>
    private bool isAnimation = false;

    void Start()
    {
        // The buttons reach their handlers by method name, so these strings must match the private
        // methods close and goInventory.
        mCloseBtn.functionName = "close";
        mInventBtn.functionName = "goInventory";
    }


    /// <summary>
    /// Called after a card pack purchase with the card JSON and slot index. It hides all six pack
    /// models and starts each clip with its speed set to 0, which holds the clip at its start until
    /// packAnimation sets the speed to 1. Then it shows only the bought pack.
    /// </summary>
    public void SetPack(JSONObject[] data, int packidx)
    {
        mPageIdx = 0;
        isAnimation = false;
        mNextBtn.gameObject.SetActive(false);
        mPrevBtn.gameObject.SetActive(false);

        mPackIdx = packidx;

         mPacks[0].gameObject.SetActive(false);
         mPacks[1].gameObject.SetActive(false);
         mPacks[2].gameObject.SetActive(false);
         mPacks[3].gameObject.SetActive(false);
         mPacks[4].gameObject.SetActive(false);
         mPacks[5].gameObject.SetActive(false);

         mPackTop[mPackIdx].Play("SliceOut");
         mPackTop[mPackIdx]["SliceOut"].speed=0;

         mSlasher.gameObject.SetActive(false);
         mSlasher.Play("CardPackSlash");
         mSlasher["CardPackSlash"].speed = 0;
         
         mCardDraw.Play("CardDraw");
         mCardDraw["CardDraw"].speed = 0;

         mPacks[mPackIdx].gameObject.SetActive(true);

        mPackData = data;

        this.gameObject.SetActive(true);
        mPackParent.SetActive(true);
    }

    /// <summary>
    /// Starts the opening coroutine by name. Further calls do nothing until SetPack runs again.
    /// </summary>
    public void SetDetail()
    {
        if (isAnimation)
            return;

        isAnimation = true;

        this.StartCoroutine("packAnimation");
    }

    /// <summary>
    /// Plays the slash and slice with a sound and waits 0.2 s. Then it replays the draw clip a
    /// fixed number of times: 5 cards give 5 draws of 0.2 s and 10 cards give 10 of 0.15 s, each
    /// 1.0 s or 1.5 s in total. After the last draw it calls ViewPack.
    /// </summary>
    IEnumerator packAnimation()
    {
        mSlasher.gameObject.SetActive(true);
        mSlasher.Play("CardPackSlash");
        mSlashFade.StartFadeInOut();

        GlobalManager.instance.Eff_Sound("CardSlice");

        mSlasher["CardPackSlash"].speed =1;

        mPackTop[mPackIdx].Play("SliceOut");
        mPackTop[mPackIdx]["SliceOut"].speed = 1;


        yield return new WaitForSeconds(0.2f);
        float delay=0;

        int length=cardCount[mPackIdx];
        if(length==5)
        {
           delay=0.2f; 
        }
        else if(length==10)
        {
           delay=0.15f; 
        }
        else if(length==30)
        {
            // A 30-card pack shows only 15 draws at 0.1 s each, so its drawing also takes 1.5 s.
            length=15;
            delay=0.1f; 
        }

        int i = 0;

        mCardDraw["CardDraw"].speed = 1;

        while (i < length)
        {
            mCardDraw.Play("CardDraw");
           GlobalManager.instance.Eff_Sound("CardDraw"); 
         
            yield return new WaitForSeconds(delay);

            mCardDraw.Stop("CardDraw");

            i++;
        }

        this.ViewPack();
    }

    /// <summary>
    /// Shows the cards of the current page. A pack of up to ten cards fits on one page with both
    /// arrows hidden. Longer packs use pages of ten, with Next hidden from page 2 on and Prev
    /// hidden on page 0.
    /// </summary>
    private void ViewPack()
    {
        mPackParent.SetActive(false);
        mCardParent.SetActive(true);

        foreach (Card card in mCards)
        {
            card.gameObject.SetActive(false);
        }

        int packlength = mPackData.Length;

        if (packlength <= 10)
        {
            packlength = mPackData.Length;
            mNextBtn.gameObject.SetActive(false);
            mPrevBtn.gameObject.SetActive(false);
        }
        else
        {
            packlength = 10;

            if (mPageIdx == 0)
            {
                mNextBtn.gameObject.SetActive(true);
                mPrevBtn.gameObject.SetActive(false);
            }
            else if (mPageIdx >= 2)
            {
                mNextBtn.gameObject.SetActive(false);
                mPrevBtn.gameObject.SetActive(true);
            }
            else
            {
                mNextBtn.gameObject.SetActive(true);
                mPrevBtn.gameObject.SetActive(true);
            }
        }

        // Page p covers data indices 10p to 10p+9 and fills mCards from index 0. For 30 cards on
        // page 1, i runs from 10 to 19 and fills mCards 0 to 9. The Length test stops a short last
        // page.
        for (int i = packlength * mPageIdx; i < packlength * (mPageIdx + 1) && i < mPackData.Length; i++)
        {
            AvatarInfo card_info = new AvatarInfo();
            JSONObject card = mPackData[i];

            card_info.Aid = card.GetInt("AId");
            card_info.ChId = card.GetInt("ChId");
            card_info.Grade = card.GetInt("Grade");
            card_info.Lv = card.GetInt("Lv");
            card_info.Xp = card.GetInt("Xp");
            card_info.Default = card.GetBoolean("IsDefault");

            mCards[i - 10 * mPageIdx].SetCard(card_info);
            mCards[i - 10 * mPageIdx].gameObject.SetActive(true);

            Transform cardTr = mCards[i - 10 * mPageIdx].transform;
            // A 5-card pack sits on one row at y 3. Otherwise the first five cards of the page go
            // on the upper row at y 111 and the rest on the lower row at y -95.
            if (packlength == 5)
            {
                cardTr.localPosition = new Vector3(cardTr.localPosition.x, 3.0f, 0);
            }
            else
            {
                if (i - packlength * mPageIdx < 5)
                    cardTr.localPosition = new Vector3(cardTr.localPosition.x, 111, 0);
                else
                    cardTr.localPosition = new Vector3(cardTr.localPosition.x, -95, 0);
            }
        }
    }

    /// <summary>
    /// Page bounds 0 to 2 match the largest pack, 30 cards at ten per page.
    /// </summary>
    private void nextPage()
    {
        if (mPageIdx >= 2)
            return;

        mPageIdx++;
        this.ViewPack();
    }

    private void prevPage()
    {
        if (mPageIdx <= 0)
            return;

        mPageIdx--;
        this.ViewPack();
    }

    /// <summary>
    /// Hides the card view and the card pack purchase popup, then calls BoughtCards on the card
    /// manager.
    /// </summary>
    private void close()
    {        
        mCardParent.SetActive(false);
        this.gameObject.SetActive(false);

        GlobalManager.instance.mBuyCardPackPop.gameObject.SetActive(false);

        GlobalManager.instance.mCardManager.BoughtCards();
    }

    /// <summary>
    /// Runs close first, then opens the card manager.
    /// </summary>
    private void goInventory()
    {
        close();
        GlobalManager.instance.mCardManager.EnterCardManager();
    }
}
