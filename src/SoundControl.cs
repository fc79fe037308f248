// SoundControl.cs	//
using UnityEngine;

public class SoundControl : MonoBehaviour {
	
	public AudioSource mSound;
	public int mDeadTime = 1;
	
	// Use this for initialization
	void Start () {
		// Plays on start, and again through PlaySound, only while the FX setting is on.
		if(GameManager.IsFX)
			mSound.Play();
	}
	
	public void PlaySound() {
		if(GameManager.IsFX)
			mSound.Play();
	}
	
	void OnEnable()
	{
	}
}
