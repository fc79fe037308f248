using UnityEngine;

/// <summary>
/// Swings the object's x back and forth between the lane positions mFrom and mTo.
/// </summary>
public class PingPongPosition : MonoBehaviour {
	public float mFrom;
	public float mTo;
	public float mTime = 1f;	// seconds for one swing

	void Update () {
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Lerp(mFrom, mTo, Mathf.PingPong(Time.time, mTime) / mTime);
		transform.localPosition = pos;
	}
}
