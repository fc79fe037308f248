/*
 * Fades a UISprite from opaque toward transparent after Fade is called, and hides its GameObject
 * once alpha drops to 0.1 or below.
 */
using UnityEngine;

public class SpriteFadeTimeOut : MonoBehaviour
{
    public UISprite mSprite;

    bool isFade = false;

    float mFadeTime = 0;
    public float mFadeSpeed;

    public void Fade()
    {
        mSprite.alpha = 1;
        gameObject.SetActive(true);

        isFade = true;
        mFadeTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFade)
        {
            float t = Time.time - mFadeTime;

            // Lerp clamps t * mFadeSpeed to 1; with mFadeSpeed 2, alpha reaches 0.1 after 0.45
            // seconds.
            float a = Mathf.Lerp(1, 0, t * mFadeSpeed);

            mSprite.alpha = a;

            if (mSprite.color.a <= 0.1f)
            {
                mSprite.alpha = 0f;
                gameObject.SetActive(false);
                isFade = false;
            }
        }
    }
}
