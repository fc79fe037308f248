/*
 * Reads keyboard input each frame to pick character animations, and runs a jump cycle of Idle,
 * Jump, Jumping, Fall and back to Idle. Z slashes and X triggers a special attack that spawns a
 * prefab. The down arrow blocks and the up arrow starts a jump. During the jump the camera is
 * parented to the player so it follows the climb. On landing the player and camera are snapped
 * back to fixed positions.
 */
using UnityEngine;

public class MainLoopObject : MonoBehaviour {

    public enum PlayerStatus {
        Idle,
        Jump,
        Jumping,
        Fall,
    }
    public Camera mMainCamera;
    public BuildControl[] mBuildings;
    private float mTopLimit = 300;
    public CharacterControl mPlayer;
    public GageControl mGage;
    public GameObject mSpecialEff;
    public LifeControl mLife;
    private bool isJump = false;
    private bool isFall = false;
    public PlayerStatus mPlayerStatus;

	/// <summary>
	/// Empties the energy gauge, fills the jump gauge and activates the first building, so
	/// mBuildings needs at least one element.
	/// </summary>
	void Start () {
        mGage.SetEnergy(0);
        mGage.SetJumpEnergy(1);
        mBuildings[0].ActiveBuilding();
	}
	void Update () {
	    if(Input.GetKeyDown(KeyCode.Z))
        {
            // Slashes on the ground while Idle and uses the jump slash in every other state.
            if (mPlayerStatus == PlayerStatus.Idle)
                mPlayer.SetAnim(CharacterControl.Status.L_Slash);
            else
                mPlayer.SetAnim(CharacterControl.Status.L_JumpSlash);
        }
        if(Input.GetKeyDown(KeyCode.X))
        {
            if (mPlayerStatus == PlayerStatus.Idle)
            {
                mPlayer.SetAnim(CharacterControl.Status.Special);
                // The prefab is loaded from Resources on each press and spawned at the player's
                // position with no rotation.
                GameObject special = Resources.Load("Prefab/Special") as GameObject;
                Instantiate(special, mPlayer.transform.position, Quaternion.identity);
            }
        }
        if (Input.GetKeyUp(KeyCode.X))
        {
            if (mPlayerStatus == PlayerStatus.Idle)
                mPlayer.SetAnim(CharacterControl.Status.Idle);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            mPlayer.SetAnim(CharacterControl.Status.Block);
        }
        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            if (mPlayerStatus == PlayerStatus.Idle)
                mPlayer.SetAnim(CharacterControl.Status.Idle);
            else
                mPlayer.SetAnim(CharacterControl.Status.JumpIdle);
        }
        // A jump can start only from Idle, so pressing Up in mid-air is ignored.
        if (Input.GetKeyDown(KeyCode.UpArrow) && mPlayerStatus == PlayerStatus.Idle)
        {
            mPlayer.SetAnim(CharacterControl.Status.Jump);
            mPlayerStatus = PlayerStatus.Jump;
        }
        if(mPlayerStatus == PlayerStatus.Jump)
        {
            // Jump lasts a single frame: it attaches the camera, then hands over to Jumping.
            mMainCamera.transform.parent = mPlayer.transform;
            mPlayerStatus = PlayerStatus.Jumping;
        }
        else if(mPlayerStatus == PlayerStatus.Jumping)
        {
            mPlayer.transform.Translate(Vector3.up * Time.deltaTime * 50);
            // The 90 offset makes ground level (y = -90) count as height 0. With mTopLimit 300 the
            // rise stops once y reaches 210, about 6 seconds at 50 units per second.
            if (mPlayer.transform.position.y + 90 >= this.mTopLimit)
            {
                mPlayerStatus = PlayerStatus.Fall;
            }
        }
        else if (mPlayerStatus == PlayerStatus.Fall)
        {
            // The fall runs at twice the rising speed.
            mPlayer.transform.Translate(Vector3.down * Time.deltaTime * 100);
            if (mPlayer.transform.position.y + 90 <= 0)
            {
                // Snapping to exactly -90 discards the last frame's overshoot. The camera is
                // detached and returned to its fixed view.
                mPlayer.transform.position = new Vector3(0,-90,0);
                mPlayerStatus = PlayerStatus.Idle;
                mPlayer.SetAnim(CharacterControl.Status.Idle);
                mMainCamera.transform.parent = null;
                mMainCamera.transform.position = new Vector3(0, 0, -500);
            }
        }

        
	}
}
