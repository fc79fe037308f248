/*
 * Turns on-screen button presses and releases into MainLoop actions, passing the pressed state
 * through. The handlers are private and reached by name through messaging. Each one drops input
 * unless the game is ready and not over.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour {
    public MainLoop mMain;

    public UIButtonMessage mAttack_L;
    public UIButtonMessage mAttack_M;
    public UIButtonMessage mAttack_R;
    public UIButtonMessage mJumpBlock;

    public UIButtonMessage mSpec;


    /// <summary>
    /// ispress is true on press and false on release; MainLoop receives both.
    /// </summary>
    void L_AttackDelegate(bool ispress) {
        if (!GameManager.IsGameReady) return;
        if (GameManager.IsGameOver) return;
        mMain.LeftAttack(ispress);
    }

    void M_AttackDelegate(bool ispress) {
        if (!GameManager.IsGameReady) return;
        if (GameManager.IsGameOver) return;
        mMain.MiddletAttack(ispress);
    }

    void R_AttackDelegate(bool ispress) {
        if (!GameManager.IsGameReady) return;
        if (GameManager.IsGameOver) return;
        mMain.RighttAttack(ispress);
    }

    void AttackDelegate(bool ispress) {
        if (!GameManager.IsGameReady) return;
        if (GameManager.IsGameOver) return;
        mMain.attack(ispress);
    }

    void JumpBlockDelegate(bool ispress) {
        if (!GameManager.IsGameReady) return;
        if (GameManager.IsGameOver) return;
        // One button serves both jump and block; ControlBranch gets the press state and chooses.
        mMain.ControlBranch(ispress);
    }

    void JumpDelegate(bool ispress) {
        if (!GameManager.IsGameReady) return;
        if (GameManager.IsGameOver) return;
        mMain.jump(ispress);
    }

    void BlockDelegate(bool ispress) {
        if (!GameManager.IsGameReady) return;
        if (GameManager.IsGameOver) return;
        mMain.block(ispress);
    }


    /// <summary>
    /// The guard order matters only for clarity: either flag alone blocks the call.
    /// </summary>
    void SpecDelegate(bool ispress) {
        if (!GameManager.IsGameReady) return;
        if (GameManager.IsGameOver) return;
        mMain.special(ispress);
    }

}
