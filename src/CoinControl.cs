/*
 * Moves a coin in two phases, advanced by an external caller through UpdateFrame. First it eases
 * toward mTarget while an ever-growing drop pulls the goal down. Once that goal falls below y 0,
 * it switches to flying faster toward a fixed point. It queues itself on mMain.mRemoveList once
 * close to that point or after falling below y -40.
 */
using UnityEngine;

public class CoinControl : MonoBehaviour {
    enum Status {
        None,
        Magnetic,
    }
    private Status mStatus;
    public MainLoop mMain;
    /// <summary>
    /// Grows 11% per frame in the first phase: 0.1, 0.111, 0.1232 and so on, so the drop speeds up.
    /// </summary>
    private float mGravity = 0.1f;
    private float mSpeed = 6f;
    public Vector3 mTarget;
    public bool mRemovable = false;

    public void UpdateFrame() {
        // mRemovable blocks further movement and keeps the coin from being added to the remove
        // list twice.
        if (mRemovable) return;

        if (mStatus == Status.None) {
            Vector3 pEndVec = mTarget - new Vector3(0f, mGravity, 0f);
            transform.localPosition = Vector3.Lerp(transform.localPosition, pEndVec, Time.deltaTime * mSpeed);
            mGravity = mGravity + mGravity * 0.11f;
            if (pEndVec.y < 0) {
                mTarget = new Vector3(0f, 35f, -20f);
                mStatus = Status.Magnetic;
                mSpeed = 20f;
            }
        } else {
            transform.localPosition = Vector3.Lerp(transform.localPosition, mTarget, Time.deltaTime * mSpeed);
            Vector3 pTargetVec = mTarget - transform.localPosition;
            // 25 is 5 squared, so the coin is removed within 5 units of the target.
            if (pTargetVec.sqrMagnitude <= 25f) {
                mRemovable = true;
                mMain.mRemoveList.Add(gameObject);
            }
        }
        if (transform.localPosition.y < -40f) {
            mRemovable = true;
            mMain.mRemoveList.Add(gameObject);
        }
    }

    GameObject loadEffectPrefab(string url) {
        GameObject pPrefab = Resources.Load("Prefab/" + url) as GameObject;
        GameObject pEffect = Instantiate(pPrefab) as GameObject;
        return pEffect;
    }

    /// <summary>
    /// Spawns a HeadText prefab at the coin's local position under the same parent.
    /// </summary>
    void Hit() {
        GameObject pText = loadEffectPrefab("HeadText");
        pText.transform.parent = transform.parent;
        pText.transform.localPosition = transform.localPosition;
    }
}
