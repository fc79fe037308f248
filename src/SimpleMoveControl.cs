using UnityEngine;

public class SimpleMoveControl : MonoBehaviour {
	public Vector3 mDirection = Vector3.forward;
	public float mSpeed = 3.0f;
	// Update is called once per frame
	void Update () {
		transform.Translate (mDirection * Time.deltaTime * mSpeed);
	}

	/// <summary>
	/// The object is deactivated, not destroyed, once no camera renders it.
	/// </summary>
	void OnBecameInvisible(){
		this.gameObject.SetActive(false);
	}
}
