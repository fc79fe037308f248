/*
 * On release, sends the number after the first underscore in this object's name to mFunc on
 * mTarget.
 */
using UnityEngine;

public class ButtonSwitch : MonoBehaviour {
	
	public GameObject mTarget;
	public string mFunc;
	
	private void sendIdx(bool isdown) {
		if(isdown == true) {
			
			return;
		}
		
		int pIdx = int.Parse(this.gameObject.name.Split(new char[] {'_'})[1]);
		mTarget.SendMessage(mFunc, pIdx);
	}
	
}
