/*
 * Opens a tutorial popup with a title, a description, one step-specific button and one
 * step-specific object; Remove hides the popup and every step object. visibleControl switches an
 * object and its direct children only, leaving deeper descendants' own active flags untouched.
 */
using UnityEngine;

public class TutoPop : MonoBehaviour {

	MainLoop mMain;
	public UILabel mTitle;
	public UILabel mDisc;
	public GameObject mLWF_A;
	public GameObject mLWF_B;
	public GameObject mLWF_Y;
	public GameObject mLWF_S;

	public GameObject mButton_A;
	public GameObject mButton_B;
	public GameObject mButton_Y;
	public GameObject mButton_S;
	public void SetTuto(MainLoop main,string title,string disc,TutorialManager.TutoStep step){
		visibleControl(this.gameObject,true);
		mMain = main;
		mTitle.text = title;
		mDisc.text = disc;
		// A step outside A, B, Y and S shows the text with no button or step object.
		switch(step){
		case TutorialManager.TutoStep.A:
			visibleControl(mButton_A,true);
			mLWF_A.SetActive(true);
			break;
		case TutorialManager.TutoStep.B:
			visibleControl(mButton_B,true);
			mLWF_B.SetActive(true);
			break;
		case TutorialManager.TutoStep.Y:
			visibleControl(mButton_Y,true);
			mLWF_Y.SetActive(true);
			break;
		case TutorialManager.TutoStep.S:
			visibleControl(mButton_S,true);
			mLWF_S.SetActive(true);
			break;
		}
	}

	public void Remove(){
		visibleControl(this.gameObject,false);
		mLWF_A.SetActive(false);
		mLWF_B.SetActive(false);
		mLWF_Y.SetActive(false);
		mLWF_S.SetActive(false);
	}

	void visibleControl(GameObject obj,bool type){
		int childCount =obj.transform.childCount;
		obj.SetActive(type);
		for(int i=0;i<childCount;i++){
			obj.transform.GetChild(i).gameObject.SetActive(type);
		}
	}
}
