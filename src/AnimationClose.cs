/*
 * Deactivates its own GameObject whenever close is called.
 */
using UnityEngine;

public class AnimationClose : MonoBehaviour
{
    void close()
    {
        gameObject.SetActive(false);
    }

}
