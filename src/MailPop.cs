/*
 * Scene references for a mail popup's labels and its Ok and close buttons.
 */
using UnityEngine;

public class MailPop : MonoBehaviour
{
	public UILabel mTitleLabel;
	public UILabel mSenderLabel;
	public UILabel mMessageLabel;
	public UIButtonMessage mOkBtn;
	public UIButtonMessage mXBtn;
}
