using UnityEngine;

/// <summary>
/// Empty component; it does nothing in Start or Update.
/// </summary>
public class Magnetic : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
