/*
 * Builds the weekly friend ranking. Start requests friend data and shows the time left until next
 * Tuesday at noon. getFriendData parses the reply, sorts friends by score and fills a pooled list
 * of rows. The player's own entry goes to a separate row and sets the stored max score.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class RankManager : MonoBehaviour 
{
	public RankingList mMyRankList;
	public UIDraggablePanel mRankList;
	public UIGrid mRankGrid;
	public UILabel mTimeLabel; // 랭킹 타이머
	
	private List<GameObject> mListPrefab = new List<GameObject>();

	private int myRank;
	public MailBox mMailBox;
	
	void Start()
	{
		GlobalManager.instance.mServer.FriendData(this.gameObject, "getFriendData");
		mTimeLabel.text = getLeftTuesday();
	}

	private string getLeftTuesday()
	{
		// Days until Tuesday, from 0 to 6: on a Thursday (2 - 4 + 7) % 7 = 5. On a Tuesday after
		// noon the target is already past, so a week is added; at exactly Tuesday 15:00 this gives
		// 6D 21H 0M.
		int dayDiff = ((int)DayOfWeek.Tuesday - (int)DateTime.Today.DayOfWeek + 7) % 7;
		DateTime nextTuesDay = DateTime.Now.Date.AddDays(dayDiff).AddHours(12);
		if(nextTuesDay <= System.DateTime.Now)
		{
			nextTuesDay = nextTuesDay.AddDays(7);
		}
		TimeSpan span = nextTuesDay - DateTime.Now;
		return (string.Format("{0}D {1}H {2}M", span.Days, span.Hours, span.Minutes));
	}

	// 친구 정보 가져오기
	private void getFriendData(JSONObject data)
	{
		Debug.Log("getFriendData : " + data);
		JSONObject[] friends = data.GetJSONArray("Friends");
		List<FriendInfo> finalList = new List<FriendInfo>();
		foreach (var friend in friends)
		{
			FriendInfo info = new FriendInfo();
			info.KakaoId = friend.GetString("KakaoId");
			JSONObject temp = friend.GetJSONObject("Avatar");
			// A friend with no Avatar is skipped; the later friends are still read.
			if(temp == null) continue;
			info.Aid = temp.GetInt("AId");
			info.ChId = temp.GetInt("ChId");
			info.Grade = temp.GetInt("Grade");
			info.Score = friend.GetInt("Score");
			info.PlayerPicture = friend.GetString("PlayerPicture");
			finalList.Add(info);
		}
		// OrderByDescending keeps the reply's order among equal scores.
		finalList = finalList.OrderByDescending(f => f.Score).ToList();

		// SingleOrDefault throws if more than one entry matches the device identifier.
		FriendInfo myInfo = finalList.SingleOrDefault(f => f.KakaoId == SystemInfo.deviceUniqueIdentifier);

		GlobalManager.instance.mGameDB.mMyInfo = myInfo;
		GlobalManager.instance.mGameDB.mFriends = finalList.ToList();
		// Rows keep their sorted index i, so the numbering counts the player's own place even
		// though that row is left out of the grid.
		for(int i=0; i < finalList.Count; i++)
		{
			if(finalList[i].KakaoId == myInfo.KakaoId)
			{
				myRank = i;
			}
			else
			{
				makeList(i, finalList[i]);
			}
		}

		GlobalManager.instance.mGameDB.mMaxScore = finalList[myRank].Score;

		mMyRankList.SetList(myInfo, myRank);
		mRankGrid.Reposition();
	}

	private void makeList(int idx, FriendInfo info)
	{
		GameObject go = List_Prefab("RankingList", "List_" + idx);
		UIDragPanelContents drag = go.GetComponent<UIDragPanelContents>();
		drag.draggablePanel = mRankList;
		go.transform.parent = mRankGrid.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		go.GetComponent<RankingList>().SetList(info, idx);
	}
	
	private void ViewMailBox()
	{
		mMailBox.SetMailBox();
	}
	
	// 프리팹 생성
	public GameObject List_Prefab(string name, string id)
	{
		GameObject go = null;
		// Reuses the first inactive row; only newly made rows get the id as their name, and
		// activating a row marks it as taken.
		foreach(GameObject g in mListPrefab)
		{
			if(!g.activeSelf)
			{
				go = g;
				break;
			}
		}
		if(go == null)
		{
			go= loadPrefab(name);
			go.name = id;
			mListPrefab.Add(go);
		}
		go.SetActive(true);
		return go;
	}
	
	private GameObject loadPrefab(string url)
	{
		GameObject o = Resources.Load("Prefab/" + url) as GameObject;
		GameObject go = GameObject.Instantiate(o) as GameObject;
		return go;
	}
}
