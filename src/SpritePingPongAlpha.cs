// SpritePingPongAlpha.cs	//
using UnityEngine;

public class SpritePingPongAlpha : MonoBehaviour {
	#region PublicVariable
	public UISprite mSprite;
	public float a;
	public float b = 1f;
	public ColorValue	mColorName;
	public float		duration = 1.0f;
	
	public enum ColorValue
	{
		_Color,
		_TintColor,
		_Tint,
		_SpecColor,
		_Emission,
		_ReflectColor
	}
	#endregion  // END of PublicVariable
	#region UnityMonobehaviourMethods
	
	// Update is called once per frame
	void Update () {
			// PingPong bounces between 0 and duration, and dividing by duration gives 0→1→0. With
			// duration 1 at time 1.5, lerp is 0.5, so alpha sits midway between a and b.
			float lerp = Mathf.PingPong (Time.time, duration) / duration;
			mSprite.alpha = Mathf.Lerp (a, b, lerp);
	}
	#endregion  // END of MonoBehaviourMethods
}
