/*
 * Shop popup that fills six BuySlot widgets with the names, prices and hot or bonus markers of one
 * of four catalogues: energy cans, gold, crystals or card packs. It then carries a purchase from
 * the slot click to the server reply. A SetBuy method or SetCardPack picks the catalogue and
 * stores it in mStatus. ClickSlot routes a click by mStatus to a click method, which checks limits
 * and opens a confirm popup that is given the name of a send method. The send method stores the
 * slot in mOnIdx and starts the request. OnBuyComplete reads mStatus and mOnIdx again to update
 * balances and build the result message, so both must stay unchanged while a request is pending.
 */
using UnityEngine;

public class BuyPop : MonoBehaviour 
{
    /// <summary>
    /// Six slot widgets. Every Set method writes indices 0 to 5, so the array needs at least six
    /// entries, and each catalogue array below is indexed by the same slot number.
    /// </summary>
    public BuySlot[] mSlots = null;
    /// <summary>
    /// Default names. Awake replaces all four name arrays with localized text before any page is
    /// shown.
    /// </summary>
    private string[] mCanSlot = { "에너지 캔 5", "에너지 캔 10", "에너지 캔 20", "에너지 캔 40", "에너지 캔 75", "에너지 캔 100" };   
    private string[] mGoldSlot = { "5천 골드", "1만 골드", "2만5천 골드", "5만 골드", "15만 골드", "25만 골드" };    
    private string[] mCrystalSlot = { "크리스탈 20", "크리스탈 30", "크리스탈 50", "크리스탈 100", "크리스탈 300", "크리스탈 500" };    
    private string[] mCardPackSlot = { "카드팩(5장)", "카드팩(10장)", "카드팩(30장)", "스페셜 카드팩(5장)", "스페셜 카드팩(10장)", "스페셜 카드팩(30장)" }; 

    /// <summary>
    /// Crystal cost of each energy can slot. clickCan compares it with the user's crystal balance.
    /// </summary>
    private int[] mCanPrice = { 5, 10, 20, 30, 50, 100 };
    /// <summary>
    /// Crystal cost of each gold slot, checked the same way in clickGold.
    /// </summary>
    private int[] mGoldPrice = { 10, 20, 50, 100, 300, 500 };
    /// <summary>
    /// Dollar prices for crystal slots. They are only put into slot and popup text, since the
    /// charge itself goes through SystemManager.BuyInApp.
    /// </summary>
    private float[] mCrystalPrice = {1.99f, 2.99f, 4.99f, 9.99f, 29.99f, 49.99f };
    /// <summary>
    /// Card pack prices kept as text. The first three are in gold and the last three in crystals,
    /// which matches the idx &lt; 3 test in clickCardPack.
    /// </summary>
    private string[] mCardpackPrice = {"5000", "10000", "30000", "50", "100", "240"};
    /// <summary>
    /// Cards per pack. clickCardPack adds this to the owned count to enforce the 200-card limit,
    /// and CardView keeps its own copy of the same numbers.
    /// </summary>
    private int[] mPackCount = { 5, 10, 30, 5, 10, 30 };

    /// <summary>
    /// One background per page for cans, gold and crystals, in that order. SetCardPack does not
    /// touch them.
    /// </summary>
    public GameObject[] mBg = null;
    /// <summary>
    /// Which catalogue the slots show. The value decides which click method, which arrays and which
    /// success text are used.
    /// </summary>
    public enum Status
    {
        Can=0,
        Gold=1,
        Crystal=2,
        CardPack=3
    }
    /// <summary>
    /// Header sprites for the can, gold and crystal pages. Each page shows exactly one of them.
    /// </summary>
    public UISprite mCanSp;
    public UISprite mGoldSp;
    public UISprite mCrystalSp;

    public BuyPop.Status mStatus;
    /// <summary>
    /// Slot index of the purchase in progress. The send methods set it, and the completion handlers
    /// read it.
    /// </summary>
    private int mOnIdx = 0;


    /// <summary>
    /// Loads all slot names from Localization in the current language. SetCardPack reloads its own
    /// names on every call.
    /// </summary>
    void Awake()
    {
        mCanSlot = new string[6]{getLoc("EnergyCan5"), getLoc("EnergyCan10"), getLoc("EnergyCan20"), getLoc("EnergyCan40"), getLoc("EnergyCan75"), getLoc("EnergyCan100")};
        mGoldSlot = new string[6]{getLoc("Gold5000"),getLoc("Gold10000"),getLoc("Gold25000"),getLoc("Gold50000"),getLoc("Gold150000"),getLoc("Gold250000")};
        mCrystalSlot=new string[6]{ getLoc("Crystal20"), getLoc("Crystal30"), getLoc("Crystal50"), getLoc("Crystal100"), getLoc("Crystal300"), getLoc("Crystal500")};
        mCardPackSlot=new string[6]{getLoc("CardPack5"),getLoc("CardPack10"),getLoc("CardPack30"),getLoc("SpecialCardPack5"),getLoc("SpecialCardPack10"),getLoc("SpecialCardPack30")};
    }

    /// <summary>
    /// Shows the energy can page. It dims the screen, sets Status.Can, shows only the can header
    /// and the first background, then fills the six slots. Slot 3 is flagged hot, and slot 5 gets a
    /// bonus tab reading +50.
    /// </summary>
    public void SetBuyCan()
    {
        GlobalManager.instance.DimControl(0.5f);

        mStatus = Status.Can;

        mCanSp.gameObject.SetActive(true);
        mGoldSp.gameObject.SetActive(false);
        mCrystalSp.gameObject.SetActive(false);
        mBg[0].SetActive(true);
        mBg[1].SetActive(false);
        mBg[2].SetActive(false);

        mSlots[0].SetSlot(mCanSlot[0], mCanPrice[0].ToString(), false, false, "0");
        mSlots[1].SetSlot(mCanSlot[1], mCanPrice[1].ToString(), false, false, "0");
        mSlots[2].SetSlot(mCanSlot[2], mCanPrice[2].ToString(), false, false, "0");
        mSlots[3].SetSlot(mCanSlot[3], mCanPrice[3].ToString(), true, false, "0");
        mSlots[4].SetSlot(mCanSlot[4], mCanPrice[4].ToString(), false, false, "0");
        mSlots[5].SetSlot(mCanSlot[5], mCanPrice[5].ToString(), false, true, "+50");
    }

    /// <summary>
    /// Looks up a localized string by key. Every title, button label and slot name here goes
    /// through it.
    /// </summary>
    private string getLoc(string key)
    {
        return Localization.instance.Get(key);
    }

    /// <summary>
    /// Gold page with the same layout as SetBuyCan. Slot 3 is hot, and slots 3 to 5 show bonuses of
    /// +3000, +18000 and +50000.
    /// </summary>
    public void SetBuyGold()
    {
        GlobalManager.instance.DimControl(0.5f);
        mStatus = Status.Gold;
        
        mCanSp.gameObject.SetActive(false);
        mGoldSp.gameObject.SetActive(true);
        mCrystalSp.gameObject.SetActive(false);
        mBg[0].SetActive(false);
        mBg[1].SetActive(true);
        mBg[2].SetActive(false);

        mSlots[0].SetSlot(mGoldSlot[0], mGoldPrice[0].ToString(), false, false, "0");
        mSlots[1].SetSlot(mGoldSlot[1], mGoldPrice[1].ToString(), false, false, "0");
        mSlots[2].SetSlot(mGoldSlot[2], mGoldPrice[2].ToString(), false, false, "0");
        mSlots[3].SetSlot(mGoldSlot[3], mGoldPrice[3].ToString(), true, true, "+3000");
        mSlots[4].SetSlot(mGoldSlot[4], mGoldPrice[4].ToString(), false, true, "+18000");
        mSlots[5].SetSlot(mGoldSlot[5], mGoldPrice[5].ToString(), false, true, "+50000");
    }

    /// <summary>
    /// Crystal page. Slot 4 is hot, and slots 4 and 5 carry +30 and +100 bonuses. Prices are floats
    /// turned to text, so 1.99f is shown as 1.99.
    /// </summary>
    public void SetBuyCrystal()
    {
        GlobalManager.instance.DimControl(0.5f);
        mStatus = Status.Crystal;

        mCanSp.gameObject.SetActive(false);
        mGoldSp.gameObject.SetActive(false);
        mCrystalSp.gameObject.SetActive(true);
        mBg[0].SetActive(false);
        mBg[1].SetActive(false);
        mBg[2].SetActive(true);

        mSlots[0].SetSlot(mCrystalSlot[0], mCrystalPrice[0].ToString(), false, false, "0");
        mSlots[1].SetSlot(mCrystalSlot[1], mCrystalPrice[1].ToString(), false, false, "0");
        mSlots[2].SetSlot(mCrystalSlot[2], mCrystalPrice[2].ToString(), false, false, "0");
        mSlots[3].SetSlot(mCrystalSlot[3], mCrystalPrice[3].ToString(), false, false, "0");
        mSlots[4].SetSlot(mCrystalSlot[4], mCrystalPrice[4].ToString(), true, true, "+30");
        mSlots[5].SetSlot(mCrystalSlot[5], mCrystalPrice[5].ToString(), false, true, "+100");
    }

    /// <summary>
    /// Card pack page. It reloads the localized names and also activates this popup itself, which
    /// the other Set methods leave to their caller. It fills the slots without changing headers or
    /// backgrounds. Slot 4 is hot, and slots 1, 2, 4 and 5 show bonus card counts.
    /// </summary>
    public void SetCardPack()
    {
        mCardPackSlot = new string[6] { getLoc("CardPack5"), getLoc("CardPack10"), getLoc("CardPack30"), getLoc("SpecialCardPack5"), getLoc("SpecialCardPack10"), getLoc("SpecialCardPack30") };
        this.gameObject.SetActive(true);
        GlobalManager.instance.DimControl(0.5f);
        mStatus = Status.CardPack;
        mSlots[0].SetSlot(mCardPackSlot[0], mCardpackPrice[0], false, false, "0");
        mSlots[1].SetSlot(mCardPackSlot[1], mCardpackPrice[1], false, true, "+1");
        mSlots[2].SetSlot(mCardPackSlot[2], mCardpackPrice[2], false, true, "+5");
        mSlots[3].SetSlot(mCardPackSlot[3], mCardpackPrice[3], false, false, "0");
        mSlots[4].SetSlot(mCardPackSlot[4], mCardpackPrice[4], true, true, "+1");
        mSlots[5].SetSlot(mCardPackSlot[5], mCardpackPrice[5], false, true, "+5");
    }

    //****************************************
    #region click slot

    private void ClickSlot(int idx)
    {
        // The same slot number names a different product on each page, so an index is only
        // meaningful together with the page stored in mStatus.
        switch(mStatus)
        {
            case Status.Can:
                this.clickCan(idx);
                break;
            case Status.Gold:
                this.clickGold(idx);
                break;
            case Status.Crystal:
                this.clickCrystal(idx);
                break;
            case Status.CardPack:
                this.clickCardPack(idx);
                break;
        }
    }

    /// <summary>
    /// If the crystal balance is below the can price, shows an error whose button leads to
    /// moveCrystalPage. Otherwise it builds a confirm popup in the current language. The popup gets
    /// this object, the cancel and sendBuyCan method names and the slot index as text.
    /// </summary>
    private void clickCan(int idx)
    {
        if (GlobalManager.instance.mGameDB.mUserCrystal < mCanPrice[idx])
        {
            buyerror(getLoc("CrystalLack") + "\n", "moveCrystalPage");
        }
        else
        {
            switch (Localization.instance.currentLanguage)
            {
                case "English":
                    GlobalManager.instance.mNormalPop.SetNormalPop(getLoc("Purchase") + " " + mCanSlot[idx],
                        "Would you buy'" + mCanSlot[idx] + "'\nfor " + mCanPrice[idx] + "Crystal?",
                        false,
                        getLoc("Cancel"), getLoc("Purchase"),
                        this.gameObject, new string[] { "cancel", "sendBuyCan" }, idx.ToString());
                    break;
                case "Korean":
                    GlobalManager.instance.mNormalPop.SetNormalPop(mCanSlot[idx]+" 구매",
                        "'" + mCanSlot[idx] + "'을(를) \n크리스탈 " + mCanPrice[idx] + "에\n구입 하시겠습니까?",
                        false,
                        "취소", "구매",
                        this.gameObject, new string[] { "cancel", "sendBuyCan" }, idx.ToString());
                    break;
                case "Japanese":
                    break;
                case "Chinese":
                    break;
            }
        }
    }

    /// <summary>
    /// Parses the slot index from the popup's text and stores it for OnBuyComplete. It then shows
    /// loading and asks the server for item 13 + index, so slots 0 to 5 become item ids 13 to 18.
    /// The reply is routed to OnBuyComplete on this object.
    /// </summary>
    private void sendBuyCan(string param)
    {
        Debug.Log("sendBuyCan : " + param);
        mOnIdx = int.Parse(param);
        GlobalManager.instance.SetLoading(true, false);
        GlobalManager.instance.mServer.BuyItem(this.gameObject, "OnBuyComplete", 13 + mOnIdx);
    }

    /// <summary>
    /// Same flow as clickCan, but checked against mGoldPrice and confirmed through sendBuyGold.
    /// </summary>
    private void clickGold(int idx)
    {
        if (GlobalManager.instance.mGameDB.mUserCrystal < mGoldPrice[idx])
        {
            buyerror(getLoc("CrystalLack") + "\n", "moveCrystalPage");
        }
        else
        {
            switch (Localization.instance.currentLanguage)
            {
                case "English":
                    GlobalManager.instance.mNormalPop.SetNormalPop(getLoc("Purchase") + " " + mGoldSlot[idx],
                        "Would you buy'" + mGoldSlot[idx] + "'\nfor " + mGoldPrice[idx] + "Crystal?",
                        false,
                        getLoc("Cancel"), getLoc("Purchase"),
                        this.gameObject, new string[] { "cancel", "sendBuyGold" }, idx.ToString());
                    break;
                case "Korean":
                    GlobalManager.instance.mNormalPop.SetNormalPop(mGoldSlot[idx] + " 구매",
                        "'" + mGoldSlot[idx] + "'을(를) \n크리스탈 " + mGoldPrice[idx] + "에\n구입 하시겠습니까?",
                        false,
                        "취소", "구매",
                        this.gameObject, new string[] { "cancel", "sendBuyGold" }, idx.ToString());
                    break;
                case "Japanese":
                    break;
                case "Chinese":
                    break;
            }
        }
    }

    /// <summary>
    /// Gold slots map to server item ids 7 + index, which gives 7 to 12. For example, slot 2 sends
    /// 9.
    /// </summary>
    private void sendBuyGold(string param)
    {
        Debug.Log("sendBuyGold : " + param);
        mOnIdx = int.Parse(param);
        GlobalManager.instance.SetLoading(true, false);
        GlobalManager.instance.mServer.BuyItem(this.gameObject, "OnBuyComplete", 7 + mOnIdx);
    }



    /// <summary>
    /// Crystals are paid with real money, so there is no balance check here. The popup only
    /// confirms the dollar price before sendBuyCrystal.
    /// </summary>
    private void clickCrystal(int idx)
    {
        switch (Localization.instance.currentLanguage)
        {
            case "English":
                GlobalManager.instance.mNormalPop.SetNormalPop(getLoc("Purchase") + " " + mCrystalSlot[idx],
                    "Would you buy'" + mCrystalSlot[idx] + "'\nfor $" + mCrystalPrice[idx] + "?",
                    false,
                    getLoc("Cancel"), getLoc("Purchase"),
                    this.gameObject, new string[] { "cancel", "sendBuyCrystal" }, idx.ToString());
                break;
            case "Korean":
                GlobalManager.instance.mNormalPop.SetNormalPop(mCrystalSlot[idx] + " 구매",
                    "'" + mCrystalSlot[idx] + "'을(를) \n" + mCrystalPrice[idx] + "$에\n구입 하시겠습니까?",
                    false,
                    "취소", "구매",
                    this.gameObject, new string[] { "cancel", "sendBuyCrystal" }, idx.ToString());
                break;
            case "Japanese":
                break;
            case "Chinese":
                break;
        }
    }

    /// <summary>
    /// Stores the slot and passes it to the SystemManager component on the scene object named
    /// SystemManager. The loading overlay shown here stays up until a later handler clears it.
    /// </summary>
    private void sendBuyCrystal(string param)
    {    
        Debug.Log("sendBuyCrystal : " + param);
        mOnIdx = int.Parse(param);        
        GlobalManager.instance.SetLoading(true, false);

        GameObject goManager = GameObject.Find("SystemManager");
        SystemManager systemManager = goManager.GetComponent<SystemManager>();
        systemManager.BuyInApp(mOnIdx);
    }



    /// <summary>
    /// Refuses the purchase when owned avatars plus the pack size would reach 200. With 190 owned,
    /// a 10-card pack gives 200 and is refused, while a 5-card pack gives 195 and goes on. The
    /// currency word follows the slot: gold for 0 to 2 and crystals for 3 to 5.
    /// </summary>
    private void clickCardPack(int idx)
    {
        if (GlobalManager.instance.mGameDB.mAvatars.Count + mPackCount[idx] >= 200)
        {
            buyerror(getLoc("Cant200") + "\n", string.Empty);
            return;
        }
        switch (Localization.instance.currentLanguage)
        {
            case "English":
                // Declared in the English case but also assigned and used in the Korean case. This
                // works because all cases of a switch share one scope, and each case assigns the
                // variable before reading it.
                string moneytype;
                if (idx<3)
                    moneytype="Gold";
                else
                    moneytype="Crystal";

                GlobalManager.instance.mNormalPop.SetNormalPop(mCardPackSlot[idx] + " " + getLoc("Purchase"),
                    "Would you buy'" + mCardPackSlot[idx] + "'\nfor " + mCardpackPrice[idx] + moneytype + " ?",
                    false,
                    getLoc("Cancel"), getLoc("Purchase"),
                    this.gameObject, new string[] { "cancel", "sendBuyCardPack" }, idx.ToString());
                break;
            case "Korean":
                if (idx < 3)
                    moneytype = "골드";
                else
                    moneytype = "크리스탈";

                GlobalManager.instance.mNormalPop.SetNormalPop(mCardPackSlot[idx] + " 구매",
                    "'" + mCardPackSlot[idx] + "'을(를) \n" + mCardpackPrice[idx] + moneytype+ "에\n구입 하시겠습니까?",
                    false,
                    "취소", "구매",
                    this.gameObject, new string[] { "cancel", "sendBuyCardPack" }, idx.ToString());
                break;
            case "Japanese":
                break;
            case "Chinese":
                break;
        }

    }

    /// <summary>
    /// Plays the coin sound on confirmation and sends item 19 + index, so card pack slots 0 to 5
    /// become ids 19 to 24.
    /// </summary>
    private void sendBuyCardPack(string param)
    {
        GlobalManager.instance.Eff_Sound("UI/Coin");
        mOnIdx = int.Parse(param);
        GlobalManager.instance.SetLoading(true, false);

        GlobalManager.instance.mServer.BuyItem(this.gameObject, "OnBuyComplete", 19+ mOnIdx);
    }

    #endregion
    //*************************************************************************

    public void OnBuyCompleteLocal(bool result, string originalData, string signatureData)
    {
        // On success, reports the crystal purchase to the server as in-app item 1 + mOnIdx (ids 1
        // to 6), with the reply going to OnBuyComplete. It also sends the store's original data
        // and signature, with that reply going to OnSendPurchase. On failure, loading is cleared
        // here because no server reply follows.
        if (result)  //구매 정상 처리 됨
        {
            GlobalManager.instance.mServer.BuyInApp(this.gameObject, "OnBuyComplete", 1 + mOnIdx);
            GlobalManager.instance.mServer.SendPurchase(this.gameObject, "OnSendPurchase", originalData, signatureData);            
        }
        else //구매 실패
        {
            Debug.Log("크리스탈 구매 실패");
            GlobalManager.instance.SetLoading(false, false);
            buyerror(getLoc("BuyFail"), string.Empty);
        }
    }

    /// <summary>
    /// Reply to the receipt upload. Its data is not read, so balances change only through
    /// OnBuyComplete.
    /// </summary>
    private void OnSendPurchase(JSONObject data)
    {
    }
    
    /// <summary>
    /// Shared reply handler for every server purchase. A nonzero Code shows the server's Message
    /// and returns before any balance changes. Otherwise it stores the new balances, shows a
    /// page-specific result, refreshes mIndicator, clears loading and closes the popup.
    /// </summary>
    private void OnBuyComplete(JSONObject data)
    {
        if (data.GetInt("Code") != 0)
        {
            GlobalManager.instance.SetLoading(false, false);
            buyerror(data.GetString("Message"), string.Empty);
            return;
        }

        // These are totals from the server, not deltas, so the local values simply take on
        // whatever the server reports.
        GlobalManager.instance.mGameDB.mUserCrystal = data.GetInt("Crystal");
        GlobalManager.instance.mGameDB.SetUserGold(data.GetInt("Gold"));
        GlobalManager.instance.mGameDB.mUserCan = data.GetInt("Can");

        // mStatus and mOnIdx still hold the page and slot from the click, and together they pick
        // the product name for the message.
        switch (mStatus)
        {
            case Status.Can:                
                GlobalManager.instance.Eff_Sound("UI/Coin");
                Debug.Log("mOnIdx ; " + mOnIdx + " > " + mCanPrice[mOnIdx]);                
                switch (Localization.instance.currentLanguage)
                {
                    case "English":
                        success("You bought " + mCanSlot[mOnIdx]);
                        break;
                    case "Korean":
                        success(mCanSlot[mOnIdx] + "을 구매하였습니다.");
                        break;
                    case "Japanese":
                        break;
                    case "Chinese":
                        break;
                }
                break;
            case Status.Gold:
                GlobalManager.instance.Eff_Sound("UI/Coin");
                switch (Localization.instance.currentLanguage)
                {
                    case "English":
                        success("You bought " + mGoldSlot[mOnIdx]);
                        break;
                    case "Korean":
                        success(mGoldSlot[mOnIdx] + "를 구매하였습니다.");
                        break;
                    case "Japanese":
                        break;
                    case "Chinese":
                        break;
                }
                break;
            case Status.Crystal:
                GlobalManager.instance.Eff_Sound("UI/Coin");
                switch (Localization.instance.currentLanguage)
                {
                    case "English":
                        success("You bought " + mCrystalSlot[mOnIdx]);
                        break;
                    case "Korean":
                        success(mCrystalSlot[mOnIdx]+ "을 구매하였습니다.");
                        break;
                    case "Japanese":
                        break;
                    case "Chinese":
                        break;
                }
                break;
            case Status.CardPack:
                // Each returned card becomes an AvatarInfo added to mAvatars under its AId.
                // CardView.SetPack then shows the pack, and the same slot index selects the pack
                // art and draw count. Without an Avatars array the BuyFail error is shown, while
                // the balance update above and the close below still run.
                JSONObject[] avatarData = data.GetJSONArray("Avatars");
                if (avatarData != null)
                {
                    foreach (JSONObject card in avatarData)
                    {
                        AvatarInfo card_info = new AvatarInfo();
                        card_info.Aid = card.GetInt("AId");
                        card_info.ChId = card.GetInt("ChId");
                        card_info.Grade = card.GetInt("Grade");
                        card_info.Lv = card.GetInt("Lv");
                        card_info.Xp = card.GetInt("Xp");
                        card_info.Default = card.GetBoolean("IsDefault");

                        GlobalManager.instance.mGameDB.mAvatars.Add(card_info.Aid, card_info);
                    }

                    GlobalManager.instance.mCardView.SetPack(avatarData, mOnIdx);
                }
                else
                {
                    buyerror(getLoc("BuyFail"), string.Empty);
                }
                break;
        }

        GlobalManager.instance.mIndicator.UpdateInfo();
        GlobalManager.instance.SetLoading(false, false);
        this.close();

        Debug.Log("OnBuyComplete : " + data);
    }

    /// <summary>
    /// One-button popup with the BuySuccess title. Both callback names are empty, so it names no
    /// method on this object.
    /// </summary>
    private void success(string disc)
    {
        GlobalManager.instance.mNormalPop.SetNormalPop(getLoc("BuySuccess"),
            disc, 
            true, 
            string.Empty, 
            getLoc("Ok"),
            this.gameObject, new string[] { string.Empty, string.Empty }, string.Empty);
    }

    /// <summary>
    /// Error popup with one Ok button. The method argument sits in the same array position as the
    /// confirm method in the purchase popups. It is moveCrystalPage after a crystal shortage and
    /// empty otherwise.
    /// </summary>
    private void buyerror(string disc, string method)
    {
        Debug.Log("buy error...");
        GlobalManager.instance.mNormalPop.SetNormalPop(getLoc("BuyError"),
            disc,
            true,
            string.Empty,
            getLoc("Ok"),
            this.gameObject, new string[] { string.Empty, method }, string.Empty);
    }

    //**********************************************************
    #region trigger

    private void moveCrystalPage(string param)
    {
        // Error-popup trigger that switches this popup to the crystal page. The param argument is
        // not read.
        SetBuyCrystal();
    }

    private void moveGoldPage(string param)
    {
        SetBuyGold();
    }

    private void cancel()
    {

    }
    #endregion
    //***********************************************************


    private void close()
    {
        // Clears loading and hides this popup. OnBuyComplete calls it at the end of every reply
        // with Code 0.
        GlobalManager.instance.SetLoading(false, false);
        this.gameObject.SetActive(false);
    }
}
