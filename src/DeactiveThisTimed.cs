/*
 * Counts time in Update and, once `time` seconds have passed, hides this object and its direct
 * children; grandchildren are not touched. With mSelfDestroy it then removes this component;
 * otherwise Reset can re-arm it.
 */
using UnityEngine;

public class DeactiveThisTimed : MonoBehaviour {
    float second;
    public float time = 1.0f;
    public bool mSelfDestroy = true;

    private bool isEnable = true;

    public void Awake() {
        second = 0;
        isEnable = true;
    }

    /// <summary>
    /// Restarts the countdown; this only has an effect while the component still exists.
    /// </summary>
    public void Reset() {
        this.second = 0;
        isEnable = true;
    }

    void Update() {
        if (!isEnable) return;
        second += Time.deltaTime;
        if (second >= time) {
            second = 0;

            SetVisible(this.gameObject, false);
            if (mSelfDestroy) Destroy(this);
			isEnable = false;
        }
    }

    private void SetVisible(GameObject obj, bool type)
    {
        obj.SetActive(type);
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            obj.transform.GetChild(i).gameObject.SetActive(type);
        }
    }
}
