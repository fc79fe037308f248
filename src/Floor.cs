/*
 * A floor segment that takes hits, shows cracks and dies. Hit starts a red tint, which Update
 * blends back to the colour saved in OnEnable, and shows the particle renderer for 0.65 s.
 * MakeCrack reveals crack sprites from the highest index downward. Dead plays the sprite animation
 * and disables the object 0.13 s later. IsDead and IsSpecHit are cleared on enable, and either one
 * makes Hit and Dead return early.
 */
using UnityEngine;
using System.Collections;

public class Floor : MonoBehaviour {

	public int mLife;
	int mFrame;
	public int mCrackCount = 3;
	public PackedSprite[] mCracks;
	public GameObject[] mFire;
	public Transform[] mWeaponPoint;
	bool isHit;
	Color mNowColor;
	public GameObject mCockfit;
	public Renderer mThum;
	float mStartTime;
	public PackedSprite mSprite;
	public Renderer mParticleRenderer;
	public bool IsDead,IsSpecHit;
	public void MakeCrack(){
        // With the default mCrackCount of 3, calls reveal indices 3, 2, 1 and 0, so mCracks needs
        // at least four entries. After that the count is below zero and further calls return.
        if (mCrackCount < 0) return;
		mCracks[mCrackCount].gameObject.SetActive(true);
		mCracks[mCrackCount].PlayAnim(0);
		mCrackCount --;
	}

	// Use this for initialization
	void Start () {
		foreach(PackedSprite crack in mCracks)
			crack.gameObject.SetActive(false);
		foreach(GameObject f in mFire)
			f.SetActive(false);
		mParticleRenderer.enabled=false;
		IsDead=false;
		IsSpecHit=false;
		mSprite.transform.localPosition = Vector3.zero;
	}

	public void SetThumnail(string url){
		mCockfit.SetActive(true);
		mThum.gameObject.SetActive(true);
		// url is a path under Resources/Dummy/image/. If that asset cannot be loaded, tex is null.
		Texture2D tex = Resources.Load("Dummy/image/" + url) as Texture2D;
		mThum.material.SetTexture("_MainTex", tex);
	}

	void OnEnable(){
		foreach(PackedSprite crack in mCracks)
			crack.gameObject.SetActive(false);
		// The current material colour is saved on enable as the target the hit tint fades back
		// to, unless a tint is still fading back to the saved one.
		if(!isHit) mNowColor = mSprite.renderer.material.GetColor("_Color");
		IsDead = false;
		IsSpecHit = false;
	}

	public void Dead(CharacterControl.Status status){

		if(IsDead || IsSpecHit)
			return;

		mSprite.DoAnim("anim");
		mSprite.SetCurFrame(1);
		IsDead = true;
		
		// The object is disabled after the delay. OnEnable later clears IsDead, so a reused floor
		// can be hit again.
		StartCoroutine(delayDead());
		
	}

	IEnumerator delayDead(){
		yield return new WaitForSeconds(0.13f);
        gameObject.SetActive(false);
	}

	public void Hit(){
		
		if(IsDead || IsSpecHit)
			return;
		
		isHit = true;
		mStartTime = Time.time;

        mParticleRenderer.enabled = true;


        StartCoroutine(deadRender());
	}

    IEnumerator deadRender(){
        yield return new WaitForSeconds(0.65f);


            mParticleRenderer.enabled = false;
        
    }
	
	// Update is called once per frame
	void Update () {
		if(isHit){
			// The factor elapsed × 5 reaches 1 after 0.2 s, so the tint runs from red to the saved
			// colour over that time. isHit clears once the result compares equal to mNowColor.
			Color32 now = Color32.Lerp(new Color32(255, 10, 48, 255), mNowColor, (Time.time - mStartTime) * 5.0f);
			mSprite.renderer.material.SetColor("_Color", now);
			if(now == mNowColor) isHit = false;
		}
	}
}
