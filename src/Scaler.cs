/*
 * Holds a starting scale, a target scale and a completion flag.
 */
using UnityEngine;

public class Scaler : MonoBehaviour {

    Vector3 mOrinScale;
    public Vector3 mTargetScale;
    bool isDone = false;
	
}
