/*
 * A gold pickup that pops out at a random x, arcs up and falls, and is pulled toward the character
 * while the magnet is on. MakeGem parents it under the gem point and rolls its gold value and
 * label colour. Update then moves it each frame until IsGem clears.
 */
using UnityEngine;

public class GemControl : MonoBehaviour {

	int mX;
	float mY;
	public MainLoop mMain;
	public bool IsGem;
	float mVy = 0.75f, mWeight = 0.025f;
	bool isClose;
	public int mGoldValue;
	public UILabel mValue;

	public void MakeGem(MainLoop main){
		mMain = main;
		gameObject.layer = 0;
		transform.parent = main.mGemPoint.transform;
		transform.localScale = new Vector3(1, 1, 1);
		mY = transform.localPosition.y;
		IsGem = true;
		// Unity's integer Random.Range excludes its upper bound, so mX is a whole number from −27
		// to 26.
		mX = Random.Range(-27, 27);
		mVy = 0.8f;
		mWeight = 0.01f;
		isClose = false;

		int value = MTRandom.Range(1, 10);
		float ratio = value/10.0f;
		mGoldValue = value;
		// Higher values tint the label more yellow. For example, value 5 gives ratio 0.5, red 127
		// and a blue channel of 128.
		byte red = (byte)(255.0f*ratio);

		mValue.color = new Color32(255, 255, (byte)Mathf.Max((255-red), 0), 255);
		mValue.text = "+" + mGoldValue;
	}

	void Update(){
		if(!IsGem) return;
		
		// This scales movement to a 50 fps frame, so at 50 fps the factor is 1.
		float deltaTime = Time.deltaTime * 50.0f;
		
		if(isClose){
			Vector3 p = mMain.mCharacterControl.mSpriteSpot.transform.position;;
			Vector3 e = new Vector3(p.x, p.y, transform.position.z);
			// At 50 fps the gem covers 5% of the remaining gap each frame. It stops within 0.2
			// units (squared distance 0.04); clearing IsGem stops updates but does not hide the
			// object.
			transform.position = Vector3.Lerp(transform.position, e, deltaTime * 0.05f);
			if((e - transform.position).sqrMagnitude <= 0.04f){
				IsGem = false;
			}
			return;
		}
		
		if(GameManager.IsMagnetic){
			Vector3 p = mMain.mCharacterControl.mSpriteSpot.transform.position;
			Vector2 a = new Vector2(transform.position.x, transform.position.y);
			Vector2 b = new Vector2(p.x, p.y);
			Vector2 c = a - b;
			float magnitude = c.magnitude;
			// magnitude is a plain distance, so it is compared against 400 units.
			if(magnitude < 20f*20f){
				isClose = true;
			}
		}
		
		// Starting at 0.8 with a weight of 0.01 per 50 fps frame, the gem rises for 80 frames (1.6
		// s) and then falls. It is disabled once its local y reaches −20.
		mY += mVy * deltaTime;
		transform.localPosition = new Vector3(mX, mY, -25);
		mVy -= mWeight * deltaTime;
		if(mY <= -20){
			gameObject.SetActive(false);
		}
	}
}
