/*
 * Updates the life icons so the first lifesum show full and the rest show lost.
 */
using UnityEngine;

public class LifeControl : MonoBehaviour {
	public MainLoop mMain;
	
	public Life[] mLife;
	
	
	public void SetLife(int lifesum) {
		float totalLife = mMain.mPlayer.mTotalLife;
		// Example: total 3 and lifesum 1 set slot 0 full and slots 1–2 lost. mLife must hold at
		// least mTotalLife entries.
		for(int i=0; i<totalLife; i++) {
			if(i < lifesum) {
				mLife[i].SetLife(true);
			} else {
				mLife[i].SetLife(false);
			}
		}
	}
}
