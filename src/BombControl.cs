/*
 * Drives one falling bomb: each frame it moves along mDirection at mSpeed until its local y
 * reaches 55, then lands, swaps its particles for the LED and spawns a landing effect. Two seconds
 * after landing it hides itself, spawns a light effect where it sits and plays the explosion
 * sound. ResetBomb restores the falling state so the bomb can be reused.
 */
using UnityEngine;

public class BombControl : MonoBehaviour {
	public MainLoop mMain;
	public Vector3 mDirection = Vector3.forward;
	public float mSpeed = 3f;

	public bool IsHit;
	private bool isLand;
	private float mTimer;
    public GameObject mLed;
    public GameObject[] mParticles;

	void Start () {
		IsHit = false;
	}

    public void ResetBomb()
    {
        mLed.SetActive(false);
        mParticles[0].gameObject.SetActive(true);
        mParticles[1].gameObject.SetActive(true);
        mParticles[2].gameObject.SetActive(true);

        IsHit = false;
        isLand = false;
        // Points straight down at 130 units a second, so a bomb starting at local y 315 reaches
        // the landing line at 55 in two seconds.
        mDirection = new Vector3(0, -1, 0);
        mSpeed = 130f;
    }

	void Update () {
		if(isLand == false)
		{
			transform.Translate(mDirection * Time.deltaTime *mSpeed);

			if(transform.localPosition.y <= 55)
			{
				isLand = true;
                mLed.SetActive(true);
                mParticles[0].gameObject.SetActive(false);
                mParticles[1].gameObject.SetActive(false);
                mParticles[2].gameObject.SetActive(false);
				// Starts the two-second countdown; the landed check below runs in this same frame
				// but sees no elapsed time yet.
				mTimer = Time.time;

				GameObject pObj = mMain.Eff_Prefab("Effect/Eff_seq_Bomb_Land", mMain.mEnemyPoint, true,"Effect/Eff_seq_Bomb_Land");
				pObj.transform.localPosition = transform.localPosition-new Vector3(0, 9, 5);
			}
		}

		if(isLand)
		{
			if(Time.time - mTimer > 2f)
			{
				gameObject.SetActive(false);

				GameObject pObj = mMain.Eff_Prefab("Effect/Eff_Destory_light", mMain.mEnemyPoint, true,"Effect/Eff_Destory_light");
				pObj.transform.localPosition = transform.localPosition+new Vector3(0, 0, 0);

				mMain.Eff_Sound("Explosion1");
			}
		}
		else
		{
			// Spin applies only while the bomb is still falling; a landed bomb stays still.
			if(IsHit == true)
			{
			transform.Rotate(new Vector3(0, 0, -400) * Time.deltaTime);
			}
		}
	}
}
