using UnityEngine;

public class HitControl : MonoBehaviour
{
	public UILabel mLabel;
	
	public bool IsDestroyAfterOut = false;
	
	bool isStartFade = false;

	float mStartTime;

	void Start () {
		mStartTime = Time.time;
	}

	public void FadeOut() {
		if (!isStartFade) mStartTime = Time.time;
		isStartFade = true;
	}

	public void SetHitColor(Color32 color) {
		mLabel.color = color;
	}

	public void SetHitText(string txt) {
		mLabel.text = txt;
	}

	void Update () {
		// 스타트를 했으면
		if (isStartFade) { 
			// 계속 서서히 알파를 낮추고
			mLabel.alpha = Mathf.Lerp (1f, 0f, (Time.time-mStartTime)*1.3f);

			// 파괴 옵션이 있을 경우에
			if (IsDestroyAfterOut) {
				// 알파가 0일 때
				if (mLabel.color.a == 0) {
					// 부모객체 있을 경우에
					if (transform != null && transform.parent != null && transform.parent.gameObject != null) {
						Destroy (transform.parent.gameObject);
					}
				}
			}
			// 파괴 옵션이 없을 경우에
			else {
				// 알파가 0일 때
				if (mLabel.color.a == 0) {
					isStartFade = false;
				}
			}
		}
	}

}
