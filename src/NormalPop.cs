using UnityEngine;

public class NormalPop : MonoBehaviour {
	public UILabel mTitle;
	public UILabel mDisc;

	public UIButtonMessage mABtn;
	public UIButtonMessage mBBtn;

	public UILabel	mALabel;
	public UILabel	mBLabel;

	GameObject	mSender;
	string[]	mMethod;

	string		mParam;

	bool		isAlreadyDim;

	/// <summary>
	/// Shows a one- or two-button dialog and remembers which object and method names each button
	/// reports to. If the global dim is active and not fully transparent, it is hidden while the
	/// popup is up, and close turns it back on.
	/// </summary>
	public void SetNormalPop(string title, string disc, bool isone, string a, string b, GameObject sender, string[] method, string param) {
		if (GlobalManager.instance.mDim.activeSelf &&
		    GlobalManager.instance.mDimBG.alpha != 0) {
			isAlreadyDim = true;
			GlobalManager.instance.mDim.SetActive(false);
		}
		else {
			isAlreadyDim = false;
		}

		gameObject.SetActive(true);

		mTitle.text = title;
		mDisc.text = disc;
		// With isone only button B is shown, centred. Otherwise A sits on the left and B on the
		// right.
		if (isone) {
			mBBtn.gameObject.SetActive(true);
			mABtn.gameObject.SetActive(false);
			mBBtn.transform.localPosition = new Vector3(0f, -86f, 0f);
		}
		else {
			mBBtn.gameObject.SetActive(true);
			mABtn.gameObject.SetActive(true);
			mBBtn.transform.localPosition = new Vector3(66f, -86f, 0f);
			mABtn.transform.localPosition = new Vector3(-63f, -86f, 0f);
		}
		mALabel.text = a;
		mBLabel.text = b;

		mSender = sender;
		mMethod = method;

		mParam = param;
	}

	void ButtonA() {
		close ();
		// method must hold at least two entries. Index 0 is A's message, sent with no argument,
		// and an empty name sends nothing.
		if (!string.IsNullOrEmpty(mMethod[0])) {
			mSender.SendMessage(mMethod[0]);
		}
	}

	void ButtonB() {
		close ();
		if (!string.IsNullOrEmpty(mMethod[1])) {
			// Only button B passes the stored param along with its message.
			mSender.SendMessage(mMethod[1], mParam);
		}
	}

	void close() {
		if (isAlreadyDim) {
			GlobalManager.instance.mDim.SetActive(true);
		}

		gameObject.SetActive(false);
	}
}
