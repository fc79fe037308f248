using UnityEngine;

public class SpriteAutoPlay : MonoBehaviour {
	public PackedSprite mSprite;
	// Use this for initialization
	void Start () {
		// The sprite object is activated before PlayAnim, so animation 0 can start.
		mSprite.gameObject.SetActive(true);
		mSprite.PlayAnim(0);
	}
}
