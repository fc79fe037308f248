using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mailbox with two tabs, Can and Gift, switched by NGUI button messages.
/// </summary>
public class MailBox : MonoBehaviour
{
	public UIButtonMessage mTopCanBtn; // 구슬 메일함 버튼
	public UIButtonMessage mTopGiftBtn; // 선물 메일함 버튼
	public Collider mTopCanCollider; // 구슬 메일함 버튼 콜라이더
	public Collider mTopGiftCollider; // 선물 메일함 버튼 콜라이더
	public UISprite mTopCanSp; // 구슬 메일함 텍스트
	public UISprite mTopGiftSp; // 선물 메일함 텍스트
	public UIButtonMessage mXBtn; // 닫기 버튼
	public UILabel mCountLabel; // 현재 카운트(구슬, 선물)
	public UILabel mDisc; // 우편함에 있는 우편은 7일 이후 사라집니다.(구슬함에만 있음)
	public UIButtonMessage mGetAllBtn; // 모두 받기 버튼(구슬함에만 있음)
	public GameObject[] mIcon; // 각 아이템 별 아이콘
	public UIPanel mMailListUI; // 리스트 들어가는 곳
	public Status mStatus;

	private List<MailList> mMailList = new List<MailList>();

	public enum Status
	{
		Can, // 구슬 메일함
		Gift, // 선물 메일함
	}

	public void SetMailBox()
	{
		gameObject.SetActive(true);
		mMailListUI.gameObject.SetActive(true);
		Can();
	}

	/// <summary>
	/// Only the Can tab shows the expiry note and the get-all button.
	/// </summary>
	public void SetMenu(Status status)
	{
		switch(status)
		{
		case Status.Can:
			mTopCanSp.gameObject.SetActive(true);
			mTopGiftSp.gameObject.SetActive(false);
			mDisc.gameObject.SetActive(true);
			mGetAllBtn.gameObject.SetActive(true);
			break;
		case Status.Gift:
			mTopCanSp.gameObject.SetActive(false);
			mTopGiftSp.gameObject.SetActive(true);
			mDisc.gameObject.SetActive(false);
			mGetAllBtn.gameObject.SetActive(false);
			break;
		}
	}

	//구슬 메일함 버튼
	private void Can()
	{
		SetMenu(Status.Can);
		setList();
	}

	//선물 메일함 버튼
	private void Gift()
	{
		SetMenu(Status.Gift);
		setList();
	}

	private void setList()
	{

	}

	private void close()
	{
		mMailListUI.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}
}
