/*
 * Shows the player's cans, gold and crystals from the global game DB and refills cans over time.
 * UpdateInfo redraws everything and restarts a countdown coroutine while fewer than five cans
 * remain. That coroutine adds one can each time the stored next-can time passes, then calls
 * UpdateInfo again. The buy handlers open the shared purchase popup.
 */
using UnityEngine;
using System;
using System.Collections;

public class Indicator : MonoBehaviour {
	public GameObject[] mCans;
	public UILabel		mCanLabel;
	public UILabel		mGoldLabel;
	public UILabel		mCrystalLabel;
	public UILabel		mLvLabel;

	public UIButtonMessage mCanBtn;
	public UIButtonMessage mGoldBtn;
	public UIButtonMessage mCrystalBtn;

	public UISprite mLvGage;

	public void UpdateInfo() {
		GlobalManager gm = GlobalManager.instance;

		// This is for updating next can.
		StopCoroutine("checkNextCan"); // Have to reset timer when user refresh the information.

		// A surplus above five is shown as text, and a shortfall hides icons. For example, 3 cans
		// gives -2 and shows three icons, while 7 cans gives 2 and the label reads "+2".
		int can = gm.mGameDB.mUserCan - 5;

		if (gm.mGameDB.mUserCan < 5) {
			
			StartCoroutine("checkNextCan");
		}
		else {
			gm.mIndicator.mCanLabel.text = "+" + (gm.mGameDB.mUserCan - 5);
		}

		canVisControl(can);

		gm.mIndicator.mGoldLabel.text = gm.mGameDB.mUserGold.ToString();
		gm.mIndicator.mCrystalLabel.text = gm.mGameDB.mUserCrystal.ToString();
	}
	
	IEnumerator checkNextCan() {
		bool loop = true;

		while (loop) {
			// A refill happens only once the stored next-can time is now or earlier; until then
			// the loop just redraws the timer.
			if (DateTime.Compare(GlobalManager.instance.mGameDB.mNextCan, DateTime.Now) <= 0) {
				// Only counts from 0 to 4 earn a refill, and each refill pushes the next one five
				// minutes ahead. Any other count ends the loop.
				if (GlobalManager.instance.mGameDB.mUserCan >= 0 && GlobalManager.instance.mGameDB.mUserCan <= 4) {
					GlobalManager.instance.mGameDB.mNextCan = DateTime.Now.AddMinutes(5);
					Debug.Log(GlobalManager.instance.mGameDB.mNextCan);
					GlobalManager.instance.mGameDB.mUserCan += 1;
					UpdateInfo();

					if (GlobalManager.instance.mGameDB.mUserCan >= 5) {
						loop = false;
						GlobalManager.instance.mIndicator.mCanLabel.text = "+0";
					}
				}
				else {
					loop = false;
				}
			}

			if (loop) {
				TimeSpan sp = GlobalManager.instance.mGameDB.mNextCan - DateTime.Now;
				
				// Only the Minutes and Seconds parts of the span are used, so a span of 4 min 7 s
				// shows "4:07".
				string time = string.Format("{0}:{1:00}", sp.Minutes, sp.Seconds);
				
				GlobalManager.instance.mIndicator.mCanLabel.text = time;

				yield return new WaitForSeconds(1f);
			}
		}

	}
	
	/// <summary>
	/// mCans needs at least five entries. With leftcan -2, can becomes 3, so icons 0 to 2 stay on
	/// and icons 3 and 4 are hidden.
	/// </summary>
	void canVisControl(int leftcan) {
		int can = 5;

		if (leftcan < 0) {
			can = 5 + leftcan;
		}

		for (int i = 0; i < 5; i++) {
			if (i < can) {
				mCans[i].SetActive(true);
			}
			else {
				mCans[i].SetActive(false);
			}
		}
	}

	// ---- Buy Shop ---- //
	void buyCan() {
		// Shows the shared purchase popup and sets it up for cans. The gold and crystal versions
		// below differ only in this setup call.
		GlobalManager.instance.mBuyPop.gameObject.SetActive(true);
		GlobalManager.instance.mBuyPop.SetBuyCan();
	}
	
	void buyGold() {
		GlobalManager.instance.mBuyPop.gameObject.SetActive(true);
		GlobalManager.instance.mBuyPop.SetBuyGold();
	}
	
	void buyCrystal() {
		GlobalManager.instance.mBuyPop.gameObject.SetActive(true);
		GlobalManager.instance.mBuyPop.SetBuyCrystal();		
	}
	// ---- End ---- //
	public void close() {
		// For OFF the indicator.
		gameObject.SetActive(false);
		// Stops the countdown so it no longer writes the can label once the indicator is off.
		StopCoroutine("checkNextCan");
	}

}
