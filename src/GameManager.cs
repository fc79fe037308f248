/*
 * Static flags that scripts share for game state and active power-ups. Initialize sets the per-run
 * flags, the combo and the level back to their starting values. IsFX, IsBGM, IsInvite and IsCan
 * are not touched, so they keep their values across runs.
 */
using UnityEngine;

public class GameManager
{

	public static bool IsGameOver = false;
	public static bool IsGameReady = false;
	public static bool IsFiberTime = false;
	public static bool IsGamePause = false;
	public static bool IsSpecTime = false;
	public static bool IsDamageUp = false;
	public static bool IsMagnetic = false;
	public static bool IsShield = false;
	public static int mCombo = 0;

    public static bool IsFX = true;
    public static bool IsBGM = true;
    public static bool IsInvite = true;
	public static bool IsCan = true;

	/// <summary>
	/// The level starts at 1, not 0.
	/// </summary>
	public static int mGameLevel = 1;
	public static void Initialize(){

		IsGameOver = false;
		IsGameReady = false;
		IsFiberTime = false;
		IsGamePause = false;
		IsSpecTime = false;
		IsDamageUp = false;
		IsMagnetic = false;
		IsShield = false;
		mCombo = 0;
		mGameLevel = 1;
	}
}
