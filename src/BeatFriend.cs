/*
 * Animates the player's best score overtaking a friend's record, then sends a message to the main
 * loop. SetData shows the panel, resets both RankingList rows and asks getFriend for a friend. If
 * none qualifies, the panel hides at once and no message is sent. Otherwise delayBeat waits, swaps
 * the two rows' positions with iTween, then sends mMethod to mMain and deactivates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeatFriend : MonoBehaviour
{
	public MainLoop mMain;
	private string mMethod;
	public RankingList mMyRecord;	
	public RankingList mFriendRecord;	
	Vector3 mMyPos = new Vector3(0, 0, -35);
	Vector3 mFriendPos = new Vector3( 0, 105, 0 );
	
	
	public void SetData(string method)
	{
		gameObject.SetActive(true);
		mMethod = method;
		
		mMyRecord.transform.localPosition = mMyPos ;
		mFriendRecord.transform.localPosition = mFriendPos;
		
		Debug.Log("mMethod... " + mMethod);
		
		FriendInfo myinfo = GlobalManager.instance.mGameDB.mMyInfo;
		FriendInfo info = getFriend(myinfo);
		if( info != null )
		{
			myinfo.Score = GlobalManager.instance.mGameDB.mMaxScore;

			mMyRecord.SetList( myinfo, -1);
			mFriendRecord.SetList(info, -1);
			StartCoroutine("delayBeat");
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	IEnumerator delayBeat()
	{
		yield return new WaitForSeconds( 1.2f);
		iTween.MoveTo(mMyRecord.gameObject, iTween.Hash("position", mFriendPos, "easetype", iTween.EaseType.easeInOutBack, "time", 0.5f, "islocal", true)); 
		iTween.MoveTo(mFriendRecord.gameObject, iTween.Hash("position", mMyPos, "easetype", iTween.EaseType.easeInOutBack, "time", 0.5f, "islocal", true)); 
		yield return new WaitForSeconds( 1.5f);
		mMain.gameObject.SendMessage( mMethod );
		gameObject.SetActive(false);
	}
	
	
	FriendInfo getFriend( FriendInfo myinfo )
	{
		
		FriendInfo dst = null;
		int idx = GlobalManager.instance.mGameDB.mFriends.Count;
		// Walks mFriends from the end and stops at the first friend scoring at least mMaxScore,
		// returning the last friend passed: scores 500, 300, 100 with a max of 350 give 300.
		for( int i=idx-1 ; i>=0 ; --i)
		{
			FriendInfo info = GlobalManager.instance.mGameDB.mFriends[i];
			if( GlobalManager.instance.mGameDB.mMaxScore <= info.Score )
				break;
			
			dst = info;
		}
		
		return dst;
	}
	
	
}
