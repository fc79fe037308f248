/*
 * Walks the player through attack, jump, block and special-move prompts in the fixed order kept in
 * mStatus. Each Set method acts only when mStatus matches its step: it pauses the game, shows that
 * step's guide and popup text, and sets isloop. The matching Release method acts only while isloop
 * is set; it unpauses, hides the guide and advances mStatus. After block, the tutorial ends when
 * the player's mSpecial is 0 and otherwise moves to SpecReady, while SetSpec requires mStatus to
 * be Spec.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {

    public MainLoop mMain;

    public GameObject mAttackClickEff;
    public GameObject mAttackBtn;
    public GameObject mJumpGuide;
    public GameObject mJumpBtn;
    public GameObject mBlockGuide;
    public GameObject mBlockBtn;
    public GameObject mSpecialGuide;
    public GameObject mSpecBtn;

    public GameObject mTutoPop;
    public UILabel mTutoLabel;

    /// <summary>
    /// Marks that a prompt is showing; every Release method returns early while it is false, so a
    /// Release without a prior successful Set is ignored.
    /// </summary>
    private bool isloop = false;

	public enum Status
	{
        None,
	    Attack,
        Jump,
        Block,
        SpecReady,
        Spec

	}

    /// <summary>
    /// Starts at Attack, so at first SetAttack is the only Set call that has any effect.
    /// </summary>
    public Status mStatus = Status.Attack;

    public void SetAttack()
    {
        if (mStatus != Status.Attack)
            return;

        GameManager.IsGamePause = true;
   
        mAttackClickEff.SetActive(true);
        mTutoPop.SetActive(true);
        mTutoLabel.text = Localization.instance.Get("Tuto_Attack");

        isloop = true;
    }

    public void ReleaseAttack()
    {
        if (!isloop)
            return;

        GameManager.IsGamePause = false;
        mAttackClickEff.SetActive(false);
        mTutoPop.SetActive(false);

        isloop = false;

        mStatus = Status.Jump;
    }

    public void SetJump()
    {
        if (mStatus != Status.Jump)
            return;

        GameManager.IsGamePause = true;

        mJumpBtn.SetActive(true);
        // Scale is reset to half before the tween, so every showing replays the bounce from the
        // same size.
        mJumpBtn.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        iTween.ScaleTo(mJumpBtn.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "easetype", iTween.EaseType.easeOutBounce, "time", 0.9f));

        mJumpGuide.SetActive(true);
        mTutoPop.SetActive(true);
        mTutoLabel.text = Localization.instance.Get("Tuto_Jump");

        isloop = true;
    }

    public void ReleaseJump()
    {
        if (!isloop)
            return;

        GameManager.IsGamePause = false;
        // Unlike ReleaseAttack, the jump, block and special releases also clear the player's
        // mAttacking flag.
        mMain.mPlayer.mAttacking = false;

        mJumpGuide.SetActive(false);
        mTutoPop.SetActive(false);

        isloop = false;

        mStatus = Status.Block;
    }

    public void SetBlock()
    {
        if(mStatus != Status.Block)
            return;

        GameManager.IsGamePause = true;

        mBlockBtn.SetActive(true);
        mBlockBtn.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        iTween.ScaleTo(mBlockBtn.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "easetype", iTween.EaseType.easeOutBounce, "time", 0.9f));

        mBlockGuide.SetActive(true);
        mTutoPop.SetActive(true);
        mTutoLabel.text = Localization.instance.Get("Tuto_Block");

        isloop = true;
    }

    public void ReleaseBlock()
    {
        if (!isloop)
            return;

        GameManager.IsGamePause = false;
        mMain.mPlayer.mAttacking = false;

        mBlockGuide.SetActive(false);
        mTutoPop.SetActive(false);

        isloop = false;

        // An mSpecial of 0 ends the tutorial here: status None makes every Set call return, and
        // Block is stored under TUTO in PlayerPrefs.
        if (mMain.mPlayer.mSpecial == 0)
        {
            mStatus = Status.None;

            PlayerPrefs.SetString("TUTO", "Block");
            mMain.mTutoManager.IsTutorialMode = false;
        }
        else
        {
            mStatus = Status.SpecReady;
        }
    }

    public void SetSpec()
    {
        if (mStatus != Status.Spec)
            return;

        GameManager.IsGamePause = true;

        // fillAmount 1 is the top of the sprite's 0..1 fill range.
        mMain.mSpecialCTSprite.fillAmount = 1f;

        mSpecBtn.SetActive(true);
        mSpecBtn.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        iTween.ScaleTo(mSpecBtn.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "easetype", iTween.EaseType.easeOutBounce, "time", 0.9f));


        mSpecialGuide.SetActive(true);
        mTutoPop.SetActive(true);
        mTutoLabel.text = Localization.instance.Get("Tuto_Spec");

        isloop = true;
    }

    public void ReleaseSpec()
    {
        if (!isloop)
            return;

        GameManager.IsGamePause = false;
        mMain.mPlayer.mAttacking = false;

        mSpecialGuide.SetActive(false);
        mTutoPop.SetActive(false);

        isloop = false;

        mStatus = Status.None;

        // Final step of the sequence: Spec is stored under TUTO and tutorial mode is switched off.
        PlayerPrefs.SetString("TUTO", "Spec");
        mMain.mTutoManager.IsTutorialMode = false;
    }

    /// <summary>
    /// Polls for a left mouse press while isloop holds. A press in the Attack or Jump step does the
    /// same work as ReleaseAttack or ReleaseJump, minus the mAttacking reset, and other steps keep
    /// looping without acting. The loop exits once isloop is false, including when a Release method
    /// clears it.
    /// </summary>
    IEnumerator updateFrame()
    {
        while (isloop)
        {
            // In practice a 0.001-second wait resumes on the next frame, so the click check runs
            // about once per frame.
            yield return new WaitForSeconds(0.001f);

            if (Input.GetMouseButtonDown(0))
            {
                switch (mStatus)
                {
                    case Status.Attack:
                        GameManager.IsGamePause = false;
                        mAttackClickEff.SetActive(false);
                        mTutoPop.SetActive(false);

                        isloop = false;

                        mStatus = Status.Jump;

                        break;
                    case Status.Jump:
                        GameManager.IsGamePause = false;
                        mJumpGuide.SetActive(false);
                        mTutoPop.SetActive(false);

                        isloop = false;

                        mStatus = Status.Block;
                        break;
                }
            }
        }
    }
}
