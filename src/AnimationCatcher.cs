/*
 * Relays each Catcher call to mReceiver as the message named mMethod, unless empty.
 */
using UnityEngine;

public class AnimationCatcher : MonoBehaviour
{
	public GameObject mReceiver;
	public string mMethod;

	void Catcher()
	{
		if (!string.IsNullOrEmpty(mMethod))
		{
			mReceiver.SendMessage(mMethod);
		}
	}

}
