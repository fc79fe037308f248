/*
 * Runs the force-machine animation for a card. SetForce shows the machine, speeds up its particles
 * and plays a sound. DoAnim fills the card and stat views from the AvatarInfo at once, then
 * delayStart plays a timed chain of sounds, a shake and the Force clip. When the clip ends, the
 * machine hides and the card popup scales in with an elastic ease. Control then returns to
 * CardManager according to its status: Force refreshes it, and Combine finishes the combine UI.
 */
using UnityEngine;
using System.Collections;

public class ForceMachine : MonoBehaviour {
	
	public GameObject mParticle_Ball_Body;
	public ParticleSystem mParticle_Ball;
	public GameObject mParticle_Lighting;
	public Animation mMachine;
	public GameObject mCardInfoPop, mCardInfoPopBody, mResultPop;
	public Card mCard;
	public Stat mStat;
	public CardInfo mCardInfo;
	public CardManager mCardManager;
	
	/// <summary>
	/// Values are indexed by Grade − 1, so info.Grade must be 1 to 3.
	/// </summary>
	int[] mClass = new int[3]{5, 10, 20};
	
	public void UnSet(){
		gameObject.SetActive(false);
	}

	public void SetForce(){
		mParticle_Ball.startLifetime = 0.21f;
		gameObject.SetActive(true);
		GlobalManager.instance.Eff_Sound("UI/ForceEngage");
	}
	
	public void DoAnim(AvatarInfo info){
		StartCoroutine("delayStart", info);
		mCardInfo.mCard.SetCard(info);
		mCardInfo.mStat.SetStat(info);
	}
	
	IEnumerator delayStart(AvatarInfo info){
		yield return new WaitForSeconds(0.45f);
		mParticle_Ball.startLifetime = 0.0f;
		mMachine.Play("Force");
		yield return new WaitForSeconds(0.4f);
		GlobalManager.instance.Eff_Sound("UI/ForceMachineTung");
		yield return new WaitForSeconds(0.25f);
		GlobalManager.instance.Eff_Sound("UI/ForceMachineTung");
		yield return new WaitForSeconds(0.7f);
		
		iTween.ShakePosition(mMachine.gameObject, new Vector3(0.02f, 0.02f, 0.0f), 1.5f);
		GlobalManager.instance.Eff_Sound("UI/ForceMachineRollStart");
		yield return new WaitForSeconds(0.5f);
		
		GlobalManager.instance.Eff_Sound("UI/ForceRolling");
		yield return new WaitForSeconds(1.7f);
		GlobalManager.instance.Eff_Sound("UI/ForceAway");
		
		// The fixed waits above add up to 4.0 s, 3.55 s of them after the Force clip starts. This
		// loop then waits frame by frame until the clip stops.
		while(mMachine.IsPlaying("Force"))
			yield return null;
		
		GlobalManager.instance.Eff_Sound("UI/ForceFusion");
		GlobalManager.instance.Eff_Sound("UI/ForceSteam");
		gameObject.SetActive(false);
		mCardInfo.mGoldCard.Fade();
		mCardInfoPop.SetActive(true);
		mCardInfoPopBody.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
		iTween.ScaleTo(mCardInfoPopBody.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.0f), "easetype", iTween.EaseType.easeOutElastic, "time", 0.3f));
		
		if(mCardManager.mStatus == CardManager.Status.Force){
			mCardManager.SetForce();
			
			// For example, with grade 2 at level 10 (mClass[1]) nothing more happens. Any other
			// level re-selects the material card through clickMiniCard.
			if(info.Lv == mClass[info.Grade-1]){
				
			}else{
				Debug.Log("mPrevIdx : " + mCardManager.mPrevSelectedCardID);
				
				Debug.Log("mMaterialIdx : " + mCardManager.mMaterialCardID);
				mCardManager.clickMiniCard(mCardManager.mMaterialCardID);
			}
		}else if(mCardManager.mStatus == CardManager.Status.Combine){
			mCardManager.mCombineUI.ResultComplete();
		}
	}
}
