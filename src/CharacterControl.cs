/*
 * Shows the player's body by switching among PackedSprite children: each switch call (SetAnim,
 * PlayAnim, SetIdle) hides the sprite held in mNowSprite, records the new status, then activates
 * and starts the sprite matching that status. Other code reads mStatus and drives which call runs.
 * PingPongFade blinks mNowSprite on a repeating timer and returns the player to Alive when done.
 * GetItem tints mNowSprite yellow, and Update fades that tint back to white. mNowSprite is the
 * shared state tying these together, so every path assumes it is not null once Start has run.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CharacterControl : MonoBehaviour {
    public enum Status
    {
        Idle, R_Move, L_Move, R_Slash, L_Slash,
        JumpIdle, Jump, R_JumpSlash, L_JumpSlash, JumpSlashIdle,
        Block, Special, SpecialReady, Move,  Shock, Hit
    }
    /// <summary>
    /// Remaining visibility toggles in a blink. fade counts it down and resets it to 16; Change
    /// also resets it to 16. At one toggle every 0.3 s starting at once, the 16th toggle lands at
    /// 4.5 s.
    /// </summary>
    private int mPingPongCnt = 16;
    private float mPingPongTime;
    private bool isPingPong;

    public MainLoop mMain;
    public Camera mPlayerCam;

    /// <summary>
    /// Each PackedSprite below is one pose; only the one referenced by mNowSprite is meant to be
    /// active at a time.
    /// </summary>
    public PackedSprite mIdle;
    public PackedSprite mR_Move;
    public PackedSprite mL_Move; 
	public PackedSprite mHit;
    public PackedSprite mR_Slash;
    public PackedSprite mL_Slash;
    public PackedSprite mJump;
    public PackedSprite mR_JumpSlash;
    public PackedSprite mL_JumpSlash;
    public PackedSprite mBlocking;
    public PackedSprite mSpecial;
    public PackedSprite mSpecialReady;
    public PackedSprite mElectricShock;
    public GameObject mBerserk;
    public PackedSprite mEnergy_lightening;
    public PackedSprite mSpec_Circle;
    public PackedSprite mSpec_Energy;
    public PackedSprite mSpec_ReadyCircle;
    public PackedSprite mSpec_Ready;
    public PackedSprite mR_SlideSmoke;
    public PackedSprite mL_SlideSmoke;
    public PackedSprite mSlideSmokeAir;
    public GameObject mBeam;
    public GameObject mShield;
    public GameObject mMagnetic;
    public GameObject mGetItem_Eff;
    public LWF_Ready mLWFReady;
    public LWFs mLWFGo;
    public PackedSprite mSpecBackGround;

    public Transform mSpriteSpot;
    public PackedSprite mNowSprite;
    /// <summary>
    /// Last status passed to SetAnim, PlayAnim or SetIdle, even when that status has no case in
    /// their switch.
    /// </summary>
    public Status mStatus;

    /// <summary>
    /// Idle is taken as the visible sprite, so it is left as set in the scene while the other pose
    /// sprites are hidden; the effect objects are not touched here.
    /// </summary>
    void Start()
    {
        mNowSprite = mIdle;
        mL_Move.gameObject.SetActive(false);
        mR_Move.gameObject.SetActive(false);
		mHit.gameObject.SetActive(false);
        mR_Slash.gameObject.SetActive(false);
        mL_Slash.gameObject.SetActive(false);
        mJump.gameObject.SetActive(false);
        mR_JumpSlash.gameObject.SetActive(false);
        mL_JumpSlash.gameObject.SetActive(false);
        mBlocking.gameObject.SetActive(false);
        mSpecial.gameObject.SetActive(false);
        mSpecialReady.gameObject.SetActive(false);
    }

    public void SetObject(MainLoop main)
    {
        mMain = main;
    }

    /// <summary>
    /// Only the listed statuses show a sprite. For any other status, the previous sprite is hidden
    /// and mNowSprite keeps pointing at it, so nothing is visible until the next call. JumpIdle
    /// activates the jump sprite without DoAnim, so it shows whatever frame that sprite already
    /// holds.
    /// </summary>
    public void SetAnim(Status status) {
        if (mNowSprite != null)
            mNowSprite.gameObject.SetActive(false);
        mStatus = status;
        switch (status)
        {
            case Status.R_Slash:
                mNowSprite = mR_Slash;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.Block:
                mNowSprite = mBlocking;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.JumpIdle:
                mNowSprite = mJump;
                mNowSprite.gameObject.SetActive(true);
                break;
            case Status.Jump:
                mNowSprite = mJump;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.R_JumpSlash:
                mNowSprite = mR_JumpSlash;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.L_JumpSlash:
                mNowSprite = mL_JumpSlash;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.Special:
                mNowSprite = mSpecial;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.SpecialReady:
                mNowSprite = mSpecialReady;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
        }

    }

    /// <summary>
    /// Works like SetAnim but covers more statuses and starts at a given frame. The outgoing
    /// sprite's tint is reset to white so a leftover GetItem colour does not stay on it. The frame
    /// is floored, so 3.7 shows frame 3. For an unlisted status, SetCurFrame lands on the old, now
    /// hidden sprite.
    /// </summary>
    public void PlayAnim(Status status, float frame)
    {
        if (mNowSprite != null)
        {
            mNowSprite.gameObject.SetActive(false);
            mNowSprite.SetColor(Color.white);
        }
        mStatus = status;
        switch (status)
        {
            case Status.R_Slash:
                mNowSprite = mR_Slash;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.L_Slash:
                mNowSprite = mL_Slash;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.R_Move:
                mNowSprite = mR_Move;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.L_Move:
                mNowSprite = mL_Move; 
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.Block:
                mNowSprite = mBlocking;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.Hit:
                mNowSprite = mHit;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.Jump:
                mNowSprite = mJump;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.R_JumpSlash:
                mNowSprite = mR_JumpSlash;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.L_JumpSlash:
                mNowSprite = mL_JumpSlash;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.Special:
                mNowSprite = mSpecial;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
            case Status.SpecialReady:
                mNowSprite = mSpecialReady;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                break;
        }
        mNowSprite.SetCurFrame(Mathf.FloorToInt(frame));
    }

    /// <summary>
    /// Idle shows the idle sprite at frame 0. JumpIdle starts the jump animation and immediately
    /// jumps to frame 6. Any other status only hides the current sprite.
    /// </summary>
    public void SetIdle(Status status)
    {
        if (mNowSprite != null)
        {
            mNowSprite.gameObject.SetActive(false);
            mNowSprite.SetColor(Color.white);
        }
        mStatus = status;
        switch (status)
        {
            case Status.Idle:
                mNowSprite = mIdle;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.SetCurFrame(0);
                break;
            case Status.JumpIdle:
                mNowSprite = mJump;
                mNowSprite.gameObject.SetActive(true);
                mNowSprite.DoAnim("anim");
                mNowSprite.SetCurFrame(6);
                break;
        }
    }

    private void allRemove() {
    }

    /// <summary>
    /// Loads from the Resources folder under "Prefab/" and returns a new instance.
    /// </summary>
    GameObject loadPrefab(string url) {
        GameObject pPrefab = Resources.Load("Prefab/" + url) as GameObject;
        GameObject pEffect = Instantiate(pPrefab) as GameObject;
        return pEffect;
    }

    /// <summary>
    /// Calls fade right away and then every 0.3 s until fade cancels itself or Change stops it.
    /// </summary>
    public void PingPongFade()
    {
        InvokeRepeating("fade", 0f, 0.3f);
    }

    /// <summary>
    /// Each call flips the current sprite's visibility. The blink stops when the count runs out or
    /// the player status is back to Init. On stopping, the sprite is forced visible and the count
    /// is re-armed. The player is set to Alive unless GameManager reports game over.
    /// </summary>
    void fade() {
		this.mNowSprite.gameObject.SetActive(!mNowSprite.gameObject.activeSelf);
        mPingPongCnt--;
        if (mPingPongCnt <= 0 || mMain.mPlayer.mPlayerStatus == Player.PlayerStatus.Init) {
            CancelInvoke("fade");
            this.mNowSprite.gameObject.SetActive(true);
            mPingPongCnt = 16;
            if(!GameManager.IsGameOver)
                mMain.mPlayer.mPlayerStatus = Player.PlayerStatus.Alive;
        }
    }
    /// <summary>
    /// Stops the blink without forcing the sprite visible or changing the player status, so the
    /// caller decides what is shown next.
    /// </summary>
    public void Change()
    {
        CancelInvoke("fade");
        mPingPongCnt = 16;
    }

    /// <summary>
    /// isGain is true while the pickup tint is fading; mStartTime is when GetItem ran.
    /// </summary>
    private bool isGain;
    private float mStartTime;
    /// <summary>
    /// Starts the tint; Update then blends it back to white.
    /// </summary>
    public void GetItem() {
        isGain = true;
        mStartTime = Time.time;
        mNowSprite.SetColor(Color.yellow);
    }
	
	void Update ()
	{
        if (isGain) {
            // Lerp clamps its factor to 0..1. With the 1.5 multiplier the colour reaches white
            // after about 0.67 s; at 0.33 s it is halfway between yellow and white.
            Color pColor = Color32.Lerp(Color.yellow, Color.white, (Time.time - mStartTime) * 1.5f);
            mNowSprite.SetColor(pColor);
            // The exact comparison succeeds because, once the clamped factor hits 1, Lerp returns
            // white itself.
            if (pColor.Equals(Color.white))
            {
                isGain = false;
                
            }
        }
	}

}
