/*
 * Shows the reinforcement material window, fetches the server's price for the materials selected
 * in the card manager, and starts a reinforcement. SetMaterialWindow sends the price request,
 * which OnStrengthPrice answers. force checks the selection and the player's gold against
 * mStrengthPrice, then opens a confirm popup whose Ok choice runs EnForce, which sends the request
 * to the server.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialWindow : MonoBehaviour 
{
	public CardManager mCardMananger;

	public UIPanel mMaterialUI; // 카드 선택목록
	public UIPanel mMaterialListUI; // 카드사진 들어가는 곳
	public UIDraggablePanel mMaterialList; // 강화에 사용할 카드 리스트
	public UIGrid mMaterialGrid; // 강화에 사용할 카드 리스트 그리드
	public UIButtonMessage mXBtn; // 창닫기
	public UIButtonMessage mSelectAllBtn; // 전체 선택
	public UILabel mSlectAllBtnLabel; // 전체선택/전체선택해제 라벨
	public UIButtonMessage mForceBtn; // 강화하기 버튼
	public UILabel mDisc0; // 카드의 등급에 상관없이 골드 10으로 상승합니다.
	public UILabel mDisc1; // 최대 등급에 따라 증가량이 달라집니다.
	public UILabel mDisc2; // 해당 등급 카드는 n장 사용 조건.
	public UILabel mPriceLabel; // 강화비용 :
	public ForceMachine mForceMachine; // 강화기계
	/// <summary>
	/// Until a price reply arrives, this large default makes the gold check in force fail for any
	/// balance below it.
	/// </summary>
	public int mStrengthPrice = 999999999;

	public void SetMaterialWindow(string[] disc)
	{
		mDisc0.text = disc[0];
		mDisc1.text = disc[1];
		mPriceLabel.text = "Updating price";
		// With no materials the label shows 0 without a request and mStrengthPrice keeps its last
		// value; force rejects an empty selection before comparing gold.
		if(mCardMananger.mSelectMaterialCardList.Count > 0)
		{
			int[] aidList = new int[mCardMananger.mSelectMaterialCardList.Count];
			int index=0;
			// The dictionary keys are the material card ids sent to the server.
			foreach(KeyValuePair<int, Card> pair in mCardMananger.mSelectMaterialCardList)
			{
				aidList[index] = pair.Key;
				index++;
			}
			GlobalManager.instance.mServer.GetStrengthAmount(this.gameObject, "OnStrengthPrice", aidList);
		}
		else
		{
			mPriceLabel.text = "0";
		}
	}

	private void OnStrengthPrice(JSONObject obj)
	{
		int amount = obj.GetInt("Amount");
		mStrengthPrice = amount;
		mPriceLabel.text = amount.ToString();
	}

	private void force()
	{
		if(mCardMananger.mSelectMaterialCardList.Count == 0)
		{
			GlobalManager.instance.mNormalPop.SetNormalPop(Localization.instance.Get("SelectMaterialCard"), Localization.instance.Get("MustSelect1Material"), true, string.Empty, Localization.instance.Get("Ok"), this.gameObject, new string[]{string.Empty, string.Empty}, string.Empty);
			return;
		}

		if(GlobalManager.instance.mGameDB.mUserGold < mStrengthPrice)
		{
			GlobalManager.instance.mNormalPop.SetNormalPop(Localization.instance.Get("L_BuyError"), Localization.instance.Get("Server_NotEnoughGold"), true, string.Empty, Localization.instance.Get("Ok"), this.gameObject, new string[]{string.Empty, string.Empty}, string.Empty);
			return;
		}
		GlobalManager.instance.mNormalPop.SetNormalPop(Localization.instance.Get("CharacterCardReinforce"), Localization.instance.Get("DoUReinforce"), false, Localization.instance.Get("Cancel"), Localization.instance.Get("Ok"), this.gameObject, new string[]{string.Empty, "EnForce"}, string.Empty);
	}

	private void EnForce()
	{
		mCardMananger.closeMaterialWindow();
		mCardMananger.closeForce();
		GlobalManager.instance.SetLoading(true, false);
		mForceMachine.SetForce();

		int[] aidList = new int[mCardMananger.mSelectMaterialCardList.Count];
		int index=0;
		foreach(KeyValuePair<int, Card> pair in mCardMananger.mSelectMaterialCardList)
		{
			aidList[index] = pair.Key;
			index++;
		}

		// The reply goes to the card manager's object as OnReinforceComplete, not to this window,
		// and carries the target card id and the material ids.
		GlobalManager.instance.mServer.CardReinforce(mCardMananger.gameObject, "OnReinforceComplete", mCardMananger.mMaterialCardID, aidList);
	}
}
