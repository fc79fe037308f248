/*
 * Plays a looping background track from mBGMs at volume 0.3 if GameManager.IsBGM is true; nowIdx
 * records the track that StopBGM and SetVolume then control.
 */
using UnityEngine;

public class BGMControl : MonoBehaviour 
{
	public AudioSource[] mBGMs;
	
	private int nowIdx;
		
	public void PlayBGM( )
	{
		if( !GameManager.IsBGM )
			return;
	
		mBGMs[nowIdx].Stop();
		int nIdx = Random.Range(0, 9);

		nowIdx = nIdx;
		nowIdx = 0;
		
		mBGMs[nowIdx].Play();
		mBGMs[nowIdx].loop = true;
		mBGMs[nowIdx].volume = 0.3f;
	}
	
	public void StopBGM()
	{
		mBGMs[nowIdx].Stop();
	}
	
	public void SetVolume( float value )
	{
		mBGMs[nowIdx].volume = value;
	}
}
