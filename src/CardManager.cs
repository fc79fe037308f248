/*
 * Runs the card management screen in three modes held in mStatus: character (compare and equip),
 * reinforce, and combine. setMiniCards builds one mini card per avatar in the global store, keyed
 * by Aid, and clicks come back through clickMiniCard, which branches on the mode. Mode changes go
 * through ChangeStatus, which tears down the current mode before the new one is set up. In
 * reinforce mode, material candidates fill a second grid, and the ones the player picks stay in
 * mSelectMaterialCardList until the server's reinforce reply deletes them from the store.
 * EnterCardManager must run first, because it records the panel positions that the close methods
 * restore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;



public class CardManager : MonoBehaviour {
	public UIButtonMessage mHomeBtn;
	public UISprite mCharacterSp;
	public UISprite mForceSp;
	public UISprite mCombineSp;
	
	public UIPanel mUI;
	public UIPanel mRankUI;
	public UIPanel mCardManagerUI;
	public UIPanel mMiniCardUI;
	public UIPanel mMaterialUI;
	public UIPanel mMaterialListUI;

	public GameObject mSelectMaterial;
	public LobbyManager mLobby;
	public UIDraggablePanel mMiniCardPanel;
	public UIGrid mMiniCardGrid;
	public UILabel mHascardLabel;
	
	public UIButtonMessage mSelectMaterialBtn;
	
	/// <summary>
	/// Both clickMiniCard and ChangeStatus branch on this value, so a new mode needs a case in
	/// each.
	/// </summary>
	public enum Status : int
	{
		Character,
		Force,
		Combine
	}
	
	public EquipCard mEquipCard;
	public SelectCard mSelectCard;
	public MaterialWindow mMaterialWindow;
	public UIButtonMessage mForceBtn;
	public UIButtonMessage mSelectAllBtn;
	
	
	public CombineUI mCombineUI; //합성모드실행하는 UI
	public ForceMachine mForceMachine; //강화기계
	
	/// <summary>
	/// Aid of the equipped card; makeMiniCard sets it to the avatar whose Default is true, and
	/// EquipCard sets it to the compared card.
	/// </summary>
	[HideInInspector]
	public int mEquipCardID;

	/// <summary>
	/// Captured in EnterCardManager; closeCompare, shotClose and closeForce tween or snap the
	/// panels back to these points.
	/// </summary>
	private Vector3 mEquipCardOrinPos; //장착카드의 기존 위치
	private Vector3 mSelectCardOrinPos; //선택카드의 기존 위치
	private Vector3 mMaterialOrinPos; //재료카드의 기존 위치
	/// <summary>
	/// Keyed by Aid and rebuilt whole by setMiniCards, so a Card reference taken earlier belongs to
	/// a destroyed object after a rebuild.
	/// </summary>
	public Dictionary<int, Card> mMiniCardList = new Dictionary<int, Card>();
	/// <summary>
	/// -1 means no mini card is selected; every lookup through this id checks -1 first.
	/// </summary>
	public int mPrevSelectedCardID = -1;
	private AvatarInfo mNowEquipCardInfo;
	public UIDraggablePanel mMaterialList;
	public UIGrid mMaterialGrid;
	/// <summary>
	/// Aid of the reinforce base card, or -1 when none; OpenMaterialWindow refuses to open while it
	/// is -1.
	/// </summary>
	public int mMaterialCardID = -1;
	/// <summary>
	/// Only prefixes mini card names, so they sort in creation order; it restarts at 0 on every
	/// rebuild.
	/// </summary>
	private int cardUniqueNumber;
	/// <summary>
	/// Material candidates keyed by Aid; mSelectMaterialCardList holds the subset the player has
	/// ticked.
	/// </summary>
	private Dictionary<int, Card> mChoicedCardList = new Dictionary<int, Card>();
	public Dictionary<int, Card> mSelectMaterialCardList = new Dictionary<int, Card>();
	/// <summary>
	/// Maximum level per grade, indexed by Grade - 1; a grade 2 card at Lv 10 cannot be picked as a
	/// reinforce base.
	/// </summary>
	private int[] mClass = {5,10,20}; 
	
	[HideInInspector]
	public Status mStatus;
	/// <summary>
	/// Pools filled and reused by MaterialList_Prefab and List_Prefab.
	/// </summary>
	private List<GameObject> mMaterialListPrefab = new List<GameObject>();
	private List<GameObject> mListPrefab = new List<GameObject>();
	
	/// <summary>
	/// Positions must be saved before any tween moves the panels.
	/// </summary>
	public void EnterCardManager(){
		
		
		mEquipCardOrinPos = mEquipCard.transform.localPosition;
		mSelectCardOrinPos = mSelectCard.transform.localPosition;
		mMaterialOrinPos = mSelectMaterial.transform.localPosition;			
		mCharacterSp.gameObject.SetActive(true);
		mEquipCard.gameObject.SetActive(true);
		mStatus = Status.Character;
		// setMiniCards runs first because it sets mEquipCardID from the Default avatar and creates
		// the mini card that setEquipCard looks up.
		setMiniCards();
		setEquipCard(mEquipCardID); //초기화
	}
	
	public void UpdateCardUI(){
		// With 37 avatars, the text reads the localized "Have" word followed by ":37/200".
		mHascardLabel.text = getLoc("Have") + ":" + GlobalManager.instance.mGameDB.mAvatars.Count + "/200";
	}
	
	public void SetDefaultEquipcard()
	{
		setEquipCard(mEquipCardID); //초기화
	}
	
	/// <summary>
	/// Same as setEquipCard but without calling Equip on the mini card, so the base card is shown
	/// and made mNowAvatar while the Default flags stay unchanged.
	/// </summary>
	private void SelectReinforceBaseCard(int avatarID)
	{
		mNowEquipCardInfo = GlobalManager.instance.mGameDB.mAvatars[avatarID];
		mEquipCard.mCard.SetCard(mNowEquipCardInfo);		
		mEquipCard.mStat.SetStat(mNowEquipCardInfo);
		GlobalManager.instance.mGameDB.mNowAvatar = mNowEquipCardInfo;
	}
	
	/// <summary>
	/// avatarID must be a key of both mMiniCardList and the avatar store; Equip also sets Default
	/// on that avatar.
	/// </summary>
	private void setEquipCard(int avatarID){	
		//-----/선택한 아바타정보 불러옴
		mMiniCardList[avatarID].Equip();
		mNowEquipCardInfo = GlobalManager.instance.mGameDB.mAvatars[avatarID];
		mEquipCard.mCard.SetCard(mNowEquipCardInfo);		
		mEquipCard.mStat.SetStat(mNowEquipCardInfo);
		GlobalManager.instance.mGameDB.mNowAvatar = mNowEquipCardInfo;
	}
	/// <summary>
	/// Named as the callback in EquipCard's ChangeAvatar request; the reply is not used.
	/// </summary>
	private void OnAvatarChangeComplete(JSONObject data){}
	
	//카드구입했을때로 들어옴
	public void BoughtCards()
	{
		// The comparison is closed before the rebuild, because the rebuild recreates every mini
		// card with its select line off.
		if(mStatus == Status.Character){
			closeCompare();
		}
		setMiniCards();
		// With no reinforce card chosen yet (-1) there is no base card to restore.
		if(mStatus == Status.Force && mMaterialCardID != -1)
		{
			// The rebuild cleared every select line and pointed mPrevSelectedCardID at the Default
			// card, so the base card's line and selection are restored here.
			mMiniCardList[mMaterialCardID].mSelectLine.SetActive(true);
			mPrevSelectedCardID = mMaterialCardID;
			SelectReinforceBaseCard(mMaterialCardID); //초기화
		}
	}
	
	
	/// <summary>
	/// Counter, label and list are reset before the rebuild; Reposition then lays out the new
	/// children in the grid.
	/// </summary>
	public void setMiniCards(){
		cardUniqueNumber = 0;
		UpdateCardUI();
		clearMiniCard();
		foreach(KeyValuePair<int, AvatarInfo> a in GlobalManager.instance.mGameDB.mAvatars)
		{
			makeMiniCard(a.Value);
		}		
		mMiniCardGrid.Reposition();
	}
	
	private void clearMiniCard()
	{
		foreach(KeyValuePair<int,Card> a in mMiniCardList){
			NGUITools.Destroy(a.Value.gameObject);
		}
		mMiniCardList.Clear();
	}
	public void makeMiniCard(AvatarInfo info)
	{		
		//-----/MiniCard create
		GameObject cardMiniObject = loadPrefab("Card/Card");
		// The 8th card built for Aid 12 is named "0007Card_12".
		cardMiniObject.name = string.Format("{0:0000}",cardUniqueNumber)+"Card_" + info.Aid;
		cardUniqueNumber++;
		UIDragPanelContents drag = cardMiniObject.GetComponent<UIDragPanelContents>();
		// The card scrolls with the mini card panel.
		drag.draggablePanel = mMiniCardPanel;
		
		cardMiniObject.transform.parent = mMiniCardGrid.transform;
		cardMiniObject.transform.localPosition = Vector3.zero;
		cardMiniObject.transform.localScale = new Vector3(0.472f, 0.472f, 1f);
		ButtonSwitch cardMiniswitchBtn = cardMiniObject.GetComponent<ButtonSwitch>();
		// The ButtonSwitch gets this manager and the name clickMiniCard, which takes the avatar's
		// Aid.
		cardMiniswitchBtn.mTarget = gameObject;
		cardMiniswitchBtn.mFunc = "clickMiniCard";

		Card cardMiniInfo = cardMiniObject.GetComponent<Card>();
		cardMiniInfo.SetCard(info);
		cardMiniInfo.mSelectLine.SetActive(false);	

		// Dictionary.Add throws on a repeated Aid; clearMiniCard has emptied the list before a
		// rebuild.
		mMiniCardList.Add(info.Aid, cardMiniInfo);
		// If several avatars have Default set, the last one enumerated becomes mEquipCardID.
		if(info.Default){
			mEquipCardID = mPrevSelectedCardID = info.Aid;
			cardMiniInfo.mEquipLine.SetActive(true);
		}
		else
		{
			cardMiniInfo.mEquipLine.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// The click goes to the compare view, the reinforce base, or the combine UI, depending on
	/// mStatus.
	/// </summary>
	public void clickMiniCard(int avatarID){
		// Outside reinforce mode the equipped card cannot be picked, but in reinforce mode it can
		// be the base.
		if(avatarID == mEquipCardID && mStatus != Status.Force){//장착중인 카드입니다
			return;
		}
		
		// A card already at its grade's cap shows a popup instead; grade 1 at Lv 5 hits mClass[0]
		// = 5.
		if(mStatus == Status.Force && mMiniCardList[avatarID].mAvatarInfo.Lv == mClass[mMiniCardList[avatarID].mAvatarInfo.Grade-1])
		{
			GlobalManager.instance.mNormalPop.SetNormalPop(getLoc("NoUpgrade"), getLoc("CantUpgrade"), true,string.Empty,getLoc("Ok"), gameObject, new string[]{string.Empty,string.Empty }, string.Empty);		
			return;
		}
		
		// Hides the mDefault object that SetForce shows until a base card is chosen.
		mEquipCard.mDefault.SetActive(false);
		
		if(mPrevSelectedCardID != -1){
			//----------/select라인끄기
			
			mMiniCardList[mPrevSelectedCardID].mSelectLine.SetActive(false);
		}
		
		
		//-----선택된 아바타 셀렉트라인 키기
		mMiniCardList[avatarID].mSelectLine.SetActive(true);
		mPrevSelectedCardID = avatarID;
		
		if(mStatus == Status.Character)
		{
			AvatarInfo equipcard = GlobalManager.instance.mGameDB.mAvatars[mEquipCardID];
			AvatarInfo selectcard = GlobalManager.instance.mGameDB.mAvatars[avatarID];
	
			mSelectCard.gameObject.SetActive(true);
			mSelectCard.mCard.SetCard(selectcard);
			mSelectCard.mStat.SetStat(selectcard);
			mSelectCard.mStat.CompareStat(equipcard);
			// Slides the equipped card left and the selected card to x 465 so they sit side by
			// side; closeCompare slides the equipped card back.
			iTween.MoveTo(mEquipCard.gameObject, iTween.Hash("x", -3,"time",0.25f,"islocal",true));
			iTween.MoveTo(mSelectCard.gameObject, iTween.Hash("x", 465,"time",0.25f,"islocal",true));
		}
		
		else if(mStatus == Status.Force)
		{
			// The clicked card becomes the reinforce base that OpenMaterialWindow and
			// OnReinforceComplete use.
			mMaterialCardID = mPrevSelectedCardID;
			SelectReinforceBaseCard(mMaterialCardID);
		}
		else if(mStatus == Status.Combine)
		{
			mCombineUI.ClickMiniCard(avatarID);
		}
	}
	/// <summary>
	/// The removed card may have been the selected one, so the selection resets to -1.
	/// </summary>
	public void RemoveMiniCard(int avatarID)
	{
		NGUITools.Destroy(mMiniCardList[avatarID].gameObject);
		mMiniCardList.Remove(avatarID);
		mMiniCardGrid.Reposition();
		mPrevSelectedCardID = -1;
	}
	/// <summary>
	/// Clears Default on the old card, makes the compared card equipped, tells the server, then
	/// closes the comparison.
	/// </summary>
	private void EquipCard(){ //비교페이지에서 장착완료 눌림
		
		if(mMiniCardList.Count > 0){
			mMiniCardList[mEquipCardID].UnEquip();
		}
		mEquipCardID = mPrevSelectedCardID; //선택된 카드의 아이디가 equipcardID가 되는 것.		
		// Must run before ChangeAvatar, which sends the Aid of the mNowAvatar this call sets.
		setEquipCard(mEquipCardID);
		GlobalManager.instance.mServer.ChangeAvatar(gameObject, "OnAvatarChangeComplete", GlobalManager.instance.mGameDB.mNowAvatar.Aid);
		closeCompare();		
		GlobalManager.instance.Eff_Sound("UI/CardEquip");
	}
	
	private void closeCompare(){ //카드비교창 닫기
		// Nothing is selected (-1) after a mini card was removed, as shotClose also checks.
		if(mPrevSelectedCardID != -1){
			mMiniCardList[mPrevSelectedCardID].mSelectLine.SetActive(false);
		}
		iTween.MoveTo(mEquipCard.gameObject, iTween.Hash("x", mEquipCardOrinPos.x,"time",0.25f,"islocal",true));
		mSelectCard.gameObject.SetActive(false);
		mSelectCard.transform.localPosition = mSelectCardOrinPos;
	}
	
	
	
	/// <summary>
	/// Same as closeCompare but snaps the equip card back without a tween; used when leaving
	/// character mode and when going home.
	/// </summary>
	private void shotClose(){
		if(mMiniCardList.Count != 0 && mPrevSelectedCardID != -1){
			mMiniCardList[mPrevSelectedCardID].mSelectLine.SetActive(false);
		}
		mEquipCard.transform.localPosition = mEquipCardOrinPos;
		mSelectCard.gameObject.SetActive(false);
		mSelectCard.transform.localPosition = mSelectCardOrinPos;
	}
	
	
	
	
	
	private void character(){ //캐릭터버튼 눌림
		if(mStatus == Status.Character){return;}
		
		// ChangeStatus switches on the old mStatus, so it runs before the new mode is assigned.
		ChangeStatus();	
		mStatus = Status.Character;
		mMaterialCardID = -1;
		mEquipCard.gameObject.SetActive(true);
		setEquipCard(mEquipCardID); //초기화		
		mStatus = Status.Character;
		mCharacterSp.gameObject.SetActive(true);
		mForceSp.gameObject.SetActive(false);
		mCombineSp.gameObject.SetActive(false);
		
	}
	public void force(){ //강화버튼 눌림		
		if(mStatus == Status.Force){return;}
		SetForce();		
	}
	
	/// <summary>
	/// Unlike force, this has no guard and can be called while already in reinforce mode to reset
	/// it.
	/// </summary>
	public void SetForce()
	{
		ChangeStatus();
		mStatus = Status.Force;		
		mEquipCard.gameObject.SetActive(true);
		mCharacterSp.gameObject.SetActive(false);
		mForceSp.gameObject.SetActive(true);
		mCombineSp.gameObject.SetActive(false);
		
		
		// Until a base card is clicked, the equip panel shows its placeholder with cleared stats.
		mEquipCard.mDefault.SetActive(true);
		mEquipCard.mTabLabel.text = getLoc("ReinforceCard");
		mEquipCard.mStat.ClearStat();
		//강화재료 셀렉트창열고 닫기
		mSelectMaterial.SetActive(true);
		iTween.MoveTo(mEquipCard.gameObject, iTween.Hash("x", -3,"time",0.25f,"islocal",true));
		iTween.MoveTo(mSelectMaterial, iTween.Hash("x", -2,"time",0.25f,"islocal",true));
	}
	
	/// <summary>
	/// Also used by goHome when reinforce mode was not open, so it tolerates an empty list and a -1
	/// selection.
	/// </summary>
	public void closeForce(){
		if(mMiniCardList.Count != 0 && mPrevSelectedCardID != -1){
			mMiniCardList[mPrevSelectedCardID].mSelectLine.SetActive(false);
		}
		mEquipCard.mDefault.SetActive(false);
		mEquipCard.mTabLabel.text = getLoc("EquipCard");
		
		mSelectMaterial.SetActive(false);
		iTween.MoveTo(mEquipCard.gameObject, iTween.Hash("x", mEquipCardOrinPos.x,"time",0.25f,"islocal",true));
		mSelectMaterial.transform.localPosition = mMaterialOrinPos;
		
	}
	
	/// <summary>
	/// The equip panel is hidden in combine mode, and any reinforce base is dropped.
	/// </summary>
	private void combine(){ //합성버튼 눌림
		if(mStatus == Status.Combine){return;}
		
		ChangeStatus();	
		
		mStatus = Status.Combine;
		mMaterialCardID = -1;
		
		mEquipCard.gameObject.SetActive(false);
		mCharacterSp.gameObject.SetActive(false);
		mForceSp.gameObject.SetActive(false);
		mCombineSp.gameObject.SetActive(true);
		
		mCombineUI.SetCombine();
		
	}
	
	/// <summary>
	/// Undoes only what the current mode set up; the caller then sets the new mode.
	/// </summary>
	private void ChangeStatus()
	{
		switch(mStatus)
		{
		case Status.Character:
			shotClose();
			break;
		case Status.Force:
			closeForce();
			break;
		case Status.Combine:
			mCombineUI.gameObject.SetActive(false);
			mCombineUI.CloseCombine();
			break;
		}
	}
		
	//강화재료창열기
	//강화재료 셀렉트창에서 강화재료창 열음
	private void OpenMaterialWindow(){
		
		//선택한 카드가 없습니다.
		if(mMaterialCardID == -1){
			GlobalManager.instance.mNormalPop.SetNormalPop(getLoc("SelectReinforceCard"), getLoc("SelectRCardFirst"), true,string.Empty,getLoc("Ok"), gameObject, new string[]{string.Empty,string.Empty }, string.Empty);		
			return;
		}
		
		// Old candidates are destroyed and both selection lists emptied before the grid is
		// refilled.
		clearMaterialMiniCard(); //강화재료선택zone 초기화
		
		mMaterialUI.gameObject.SetActive(true);
		mMaterialListUI.gameObject.SetActive(true);
		
		// mPrevSelectedCardID equals mMaterialCardID here, because a reinforce click sets both.
		AvatarInfo selectedCard = GlobalManager.instance.mGameDB.mAvatars[mPrevSelectedCardID];
		
		// Candidates share the base card's ChId but have a different Aid; base Aid 12 with ChId 3
		// lists every other ChId 3 avatar.
		List<KeyValuePair<int,AvatarInfo>> materialCardList = GlobalManager.instance.mGameDB.mAvatars.Where(a => (a.Value.Aid != selectedCard.Aid && a.Value.ChId == selectedCard.ChId)).ToList();
		for(int i = 0; i < materialCardList.Count(); i++)
		{
			// Avatars with Default set are skipped, so the equipped card is never offered as
			// material.
			if(materialCardList[i].Value.Default == false)
			{
				makeList(materialCardList[i].Value);
			}	
		}
		mMaterialGrid.Reposition();
	}
	
	/// <summary>
	/// Builds a card like makeMiniCard but in the material grid, routes clicks to
	/// clickMaterialMiniCard, and records it in mChoicedCardList.
	/// </summary>
	private void makeList(AvatarInfo info){
		GameObject materialMiniObject = loadPrefab("Card/Card");
		materialMiniObject.name = "Card_" + info.Aid;		
		UIDragPanelContents drag = materialMiniObject.GetComponent<UIDragPanelContents>();
		drag.draggablePanel = mMaterialList;
		materialMiniObject.transform.parent = mMaterialGrid.transform;
		materialMiniObject.transform.localPosition = Vector3.zero;
		materialMiniObject.transform.localScale = new Vector3(0.472f,0.472f,1f);
		ButtonSwitch materialMiniswitchBtn = materialMiniObject.GetComponent<ButtonSwitch>();
		materialMiniswitchBtn.mTarget = gameObject;
		materialMiniswitchBtn.mFunc = "clickMaterialMiniCard";

		Card materialMiniInfo = materialMiniObject.GetComponent<Card>();
		materialMiniInfo.SetCard(info);
		
		// Add throws on a repeated Aid; clearMaterialMiniCard empties this list first.
		mChoicedCardList.Add(info.Aid, materialMiniInfo);
	}
	/// <summary>
	/// Toggles one candidate in or out of the selection, then updates the window's count label.
	/// </summary>
	private void clickMaterialMiniCard(int avatarID){
		if(!mSelectMaterialCardList.ContainsKey(mChoicedCardList[avatarID].mAvatarInfo.Aid))
		{
			mChoicedCardList[avatarID].mSelectLine.SetActive(true);
			mChoicedCardList[avatarID].mCheck.SetActive(true);
			mSelectMaterialCardList.Add(avatarID, mChoicedCardList[avatarID]);
		}
		else
		{
			mChoicedCardList[avatarID].mSelectLine.SetActive(false);
			mChoicedCardList[avatarID].mCheck.SetActive(false);
			mSelectMaterialCardList.Remove(avatarID);
		}
		
		// The label count is the selection size after the toggle, e.g. 3 after ticking a third
		// card.
		mMaterialWindow.SetMaterialWindow(new string[]{getLoc("SelectedCard") + " : " + mSelectMaterialCardList.Count + " "+ getLoc("Unit"),string.Empty,"100"});
	}
	/// <summary>
	/// Adds every candidate not yet selected, leaving existing selections as they are.
	/// </summary>
	private void selectAllMaterialMiniCard()
	{
		if(mChoicedCardList.Count == 0) return;
		foreach(KeyValuePair<int, Card> item in mChoicedCardList)
		{
			if(!mSelectMaterialCardList.ContainsKey(item.Key))
			{
				item.Value.mSelectLine.SetActive(true);
				item.Value.mCheck.SetActive(true);
				mSelectMaterialCardList.Add(item.Key, item.Value);
			}
		}
		// The same button now calls UnSelectAllMaterialCards, so the next press clears the
		// selection.
		mMaterialWindow.mSelectAllBtn.functionName = "UnSelectAllMaterialCards";
		mMaterialWindow.mSlectAllBtnLabel.text = getLoc("SelectRelease");
		mMaterialWindow.SetMaterialWindow(new string[]{getLoc("SelectedCard") + " : " + mSelectMaterialCardList.Count + " "+ getLoc("Unit"),string.Empty,"100"});
	}
	
	/// <summary>
	/// Clears all ticks and switches the button back to select-all.
	/// </summary>
	private void UnSelectAllMaterialCards()
	{
		foreach(KeyValuePair<int, Card> item in mChoicedCardList)
		{
			item.Value.mSelectLine.SetActive(false);
			item.Value.mCheck.SetActive(false);
		}
		
		mSelectMaterialCardList.Clear();
		mMaterialWindow.mSelectAllBtn.functionName = "selectAllMaterialMiniCard";
		mMaterialWindow.mSlectAllBtnLabel.text = getLoc("SelectAll");
		mMaterialWindow.SetMaterialWindow(new string[]{getLoc("SelectedCard") + " : " + 0 + " "+ getLoc("Unit"),string.Empty,string.Format("{0}", 0)});
	}
	
	/// <summary>
	/// Destroys the candidate objects, empties both dictionaries, and puts the select-all button
	/// back in its initial state.
	/// </summary>
	private void clearMaterialMiniCard()
	{
		foreach(KeyValuePair<int,Card> a in mChoicedCardList){
			NGUITools.Destroy(a.Value.gameObject);
		}
		mChoicedCardList.Clear();
		mSelectMaterialCardList.Clear();
		mMaterialWindow.mSelectAllBtn.functionName = "selectAllMaterialMiniCard";
		mMaterialWindow.mSlectAllBtnLabel.text = getLoc("SelectAll");
		mMaterialWindow.SetMaterialWindow(new string[]{getLoc("SelectedCard") + " : " + 0 + " "+ getLoc("Unit"),string.Empty,string.Format("{0}", 0)});
		
	}
	/// <summary>
	/// Grid children are deactivated, not destroyed, so they stay in mChoicedCardList until
	/// clearMaterialMiniCard runs.
	/// </summary>
	public void closeMaterialWindow(){
		mMaterialUI.gameObject.SetActive(false);
		mMaterialListUI.gameObject.SetActive(false);
		for(int i = 0, ic = mMaterialGrid.transform.childCount ; i < ic; i++)
		{
			mMaterialGrid.transform.GetChild(i).gameObject.SetActive(false);
		}
		
	}		
		
	/*강화되었을때 착용카드정보 변경됨*/
	private void OnReinforceComplete(JSONObject data){
		// Reply to a reinforce request; a nonzero Code hides the loading state and shows the
		// server's Message, leaving all local data unchanged.
		if(data.GetInt("Code") != 0){ //failure
			GlobalManager.instance.SetLoading(false, false);
			GlobalManager.instance.mNormalPop.SetNormalPop(getLoc("Error"), data.GetString("Message"), true,string.Empty,getLoc("Ok"), gameObject, new string[]{string.Empty,string.Empty }, string.Empty);		
			return;
		}
		
		// On success, the gold total from the reply replaces the user's gold, and the indicator is
		// refreshed.
		GlobalManager.instance.SetLoading(false, false);
		int gold = data.GetInt("Gold");		
		GlobalManager.instance.mGameDB.SetUserGold(gold); //골드정보는 바뀜		
		GlobalManager.instance.mIndicator.UpdateInfo(); //강제 갱신
		
		AvatarInfo reinforcedCard = GlobalManager.instance.mGameDB.mAvatars[mMaterialCardID];
		// Lv and Xp are copied only when the reply's Aid matches the base card.
		if(reinforcedCard.Aid == data.GetInt("Aid"))		//지금 데이터의 레벨은 강화되려는 정보의 레벨이다
		{
			reinforcedCard.Lv = data.GetInt("Lv");
			reinforcedCard.Xp = data.GetInt("Xp");
		}
		
		mForceMachine.DoAnim(reinforcedCard);		
		
		// Each consumed material is removed from the store by Aid; its mini card disappears in the
		// rebuild below.
		foreach(KeyValuePair<int, Card> a in mSelectMaterialCardList){ //진행했던 아바타들로 낱개끄고 삭제
			a.Value.mSelectLine.SetActive(false);
			a.Value.mCheck.SetActive(false);
			GlobalManager.instance.mGameDB.mAvatars.Remove(a.Key); //강화재료카드 실제 삭제
		}
		clearMaterialMiniCard(); //강화재료 본부를 비운다.
		
		// The rebuild points mPrevSelectedCardID at the Default card, so it is reset to the base
		// below.
		setMiniCards();
		mMiniCardUI.GetComponent<UIDraggablePanel>().ResetPosition(); //미니카드 패널 초기화
		
		if(mMiniCardList.ContainsKey(reinforcedCard.Aid))
		{
			// The base stays selected for the next reinforce when it still exists after the
			// rebuild.
			mMaterialCardID = mPrevSelectedCardID = reinforcedCard.Aid;
			
			mMiniCardList[mMaterialCardID].mSelectLine.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// Returns the first inactive pooled object, or loads a new one when none is free; the name is
	/// set only on creation, so a reused object keeps its first id.
	/// </summary>
	public GameObject MaterialList_Prefab(string name, string id)
	{
		GameObject go = null;
		foreach(GameObject item in mMaterialListPrefab)
		{
			if(!item.activeSelf)
			{
				go = item;
				break;
			}
		}
		// The pool grows by one per call when every object is in use, and objects are never
		// removed from it.
		if(go == null)
		{
			go = loadPrefab(name);
			go.name = id;
			mMaterialListPrefab.Add(go);
		}
		go.SetActive(true);
		
		return go;
	}
	/// <summary>
	/// Same pooling as MaterialList_Prefab, using its own pool.
	/// </summary>
	public GameObject List_Prefab(string name, string id)
	{
		GameObject go = null;
		foreach(GameObject item in mListPrefab)
		{
			if(!item.activeSelf)
			{
				go = item;
				break;
			}
		}
		if(go == null)
		{
			go = loadPrefab(name);
			go.name = id;
			mListPrefab.Add(go);
		}
		go.SetActive(true);
		return go;
	}
	/// <summary>
	/// The path is relative to the Resources folder, so "Card/Card" loads "Prefab/Card/Card", and
	/// each call returns a new instance.
	/// </summary>
	private GameObject loadPrefab(string url){
		GameObject prefab = Resources.Load("Prefab/" + url) as GameObject;
		GameObject returnpb = Instantiate(prefab) as GameObject;
		return returnpb;
	}
	
	private void OpenCardShop(){
		GlobalManager.instance.mBuyCardPackPop.SetCardPack();
	}
	
	
	/// <summary>
	/// The short delay keeps the home button from seeming unresponsive.
	/// </summary>
	private void homeDelegate(){ //홈버튼은 딜레이줌 안눌러지는 것 처럼
		StartCoroutine(goHome(0.15f));
	}
	
	/// <summary>
	/// Closes the character and reinforce views whatever the mode, swaps the panels back to the
	/// lobby, and lets the lobby refresh its card.
	/// </summary>
	IEnumerator goHome(float time){

		yield return new WaitForSeconds(time);

		shotClose();
		closeForce();
		mCombineUI.gameObject.SetActive(false);
		
		mCharacterSp.gameObject.SetActive(false);
		mForceSp.gameObject.SetActive(false);
		mCombineSp.gameObject.SetActive(false);
		
		mUI.gameObject.SetActive(true);
		mRankUI.gameObject.SetActive(true);
		mCardManagerUI.gameObject.SetActive(false);
		mMiniCardUI.gameObject.SetActive(false);
		mCombineUI.gameObject.SetActive(false);
		
		mLobby.SetDefaultCard();
    }
	
	/// <summary>
	/// Returns the localized text for the key.
	/// </summary>
	private string getLoc(string key){
		return Localization.instance.Get(key);
	}
}
