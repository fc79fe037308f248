/*
 * Holds inspector references for the settings screen's tab buttons, panels, sound checkboxes and
 * exit buttons; there is no behaviour here.
 */
using UnityEngine;

public class GeneralSetting : MonoBehaviour {

	public UIButtonMessage mSettingBtn, mRecordBtn, mEventBtn;
	public GameObject mSettingObj, mRecordObj, mEventObj;
	public UICheckbox mBGMCheckbox, mFXCheckbox;
	public UIButtonMessage mGameOutBtn, mGameQBtn, mKakaoOutBtn, mOkBtn;
}
