using UnityEngine;

public class ItemControl : MonoBehaviour
{
	public MainLoop mMain;

    public bool IsGem = false; // 먼지 아이템인 것인가.

    private int mX; // 파편의 X좌표
	private float mY; // 파편의 Y좌표
	private float mVy = 0.6f; // 파편의 속도
	private float mWeight = 0.01f; // 파편의 무게
	
	/// <summary>
	/// The int overload of Random.Range excludes the max, so the X lane is -27..26.
	/// </summary>
	public void MakeGem(MainLoop main)
	{
		gameObject.layer = 0;
		gameObject.transform.parent = main.mGemPoint.transform;
        mY     = gameObject.transform.localPosition.y;
        IsGem  = true;
        mX     = Random.Range(-27, 27); // 파편의 X좌표값 랜점 지정 -27~27통로
        mVy    = 0.8f;
        mWeight = 0.001f;
    }

	void Update()
	{
        if (IsGem == false) return; // 이 스크립트가 적용된 오브젝트가 아아템이 아니라면 실행하지 않음

        // Scaled by 50, so the tuning is per 1/50 s. Example: with 0.8 up and 0.001 pull, it peaks
        // after about 16 s.
        float dt = Time.deltaTime * 50f;
        mY += mVy * dt;
        gameObject.transform.localPosition = new Vector3(mX, mY, -25);
        mVy -= mWeight * dt; // 아이템의 높이에 따라 가속
        // Falling below -20 hides the item, which returns it to any pool that reuses inactive
        // objects.
        if (mY <= -20) 
        {
            gameObject.SetActive(false);
        }
    }
}
