/*
 * Sets two bars through x scale. The jump bar's value is doubled, so a sum of 0.5 gives an x scale
 * of 1.0.
 */
using UnityEngine;

public class GageControl : MonoBehaviour {
	public PackedSprite mEnergy, mJumpEnergy;

	public void SetEnergy(float sum){
		mEnergy.transform.localScale = new Vector3(sum, 0.7f, 1.0f);
	}

	public void SetJumpEnergy(float sum){
		mJumpEnergy.transform.localScale = new Vector3(sum*2, 3.8f, 2f);
	}

}
