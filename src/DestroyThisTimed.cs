/*
 * Destroys its GameObject deadTime seconds after Start; with 0 it goes at the end of that frame.
 */
using UnityEngine;

public class DestroyThisTimed : MonoBehaviour {
    public float deadTime = 0;

    void Start() {
        Destroy(gameObject, deadTime);
    }
}
