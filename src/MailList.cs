/*
 * Fills one mail row's sender, time and message labels from the given strings, and holds the row's
 * get button and its sprites.
 */
using UnityEngine;

public class MailList : MonoBehaviour
{
	public UILabel mNameLabel; // 보낸 이
	public UILabel mTimeLabel; // 보낸 시간
	public UILabel mMessageLabel; // 보낸 메세지
	public UIButtonMessage mGetBtn; // 받기 버튼
	public GameObject[] mGetSprite; // 받기, 받았음 버튼

	public void SetList(string name, string time, string message, string type)
	{
		mNameLabel.text = name;
		mTimeLabel.text = time;
		mMessageLabel.text = message;
		switch(type)
		{
			case "gold":
				break;
			case "can":
				break;
			case "crystal":
				break;
			case "gift":
				break;
			case "n_pack_5":
				break;
			case "n_pack_10":
				break;
			case "n_pack_30":
				break;
			case "s_pack_5":
				break;
			case "s_pack_10":
				break;
			case "s_pack_30":
				break;
		}
	}
}
