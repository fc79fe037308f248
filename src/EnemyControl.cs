/*
 * Moves the enemy each frame along mDirection at mSpeed in its own local space, hides it once it
 * drops to y -10 or below, and spins it at 400 degrees per second clockwise once IsHit is set.
 */
using UnityEngine;

public class EnemyControl : MonoBehaviour {

    public Vector3 mDirection = Vector3.forward;
    public float mSpeed = 3.0f;
    public bool IsHit = false;

    // Use this for initialization
    void Start() {
        IsHit = false;
    }
	
	// Update is called once per frame
	void Update () {
        transform.Translate(mDirection * Time.deltaTime * mSpeed);
        if (transform.localPosition.y <= -10.0f) {
            gameObject.SetActive(false);
        }

        if (IsHit) {
            transform.Rotate(new Vector3(0f, 0f, -400f) * Time.deltaTime);
        }
	}
}
