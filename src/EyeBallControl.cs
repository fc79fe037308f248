/*
 * Fires projectiles from one or both eye positions after a short warning. ShootTheBall first reads
 * the two projectile roots from the MainLoop's ingame manager, then shows the matching warning
 * objects and starts delayShoot with a mode string. After 1.2 seconds the coroutine hides the
 * warnings, moves each root onto its warning's position and gives it a random z tilt. LBall/RBall
 * then reactivate and recentre every child of that root. ShootTheBall must have run before
 * delayShoot resumes, because it is what fills mLeftEyeBall and mRightEyeBall.
 */
using UnityEngine;
using System.Collections;

public class EyeBallControl : MonoBehaviour {
	public GameObject mLeftEyeShot, mRightEyeShot;
	public Transform[] mL_EyeBalls, mR_EyeBalls;
	public GameObject mLeftEyeBall, mRightEyeBall;
	
	
	public void ShootTheBall(int count, MainLoop main){

		
			mLeftEyeBall = main.mIngameManager.mL_EyeBallMaker.gameObject;
			mRightEyeBall = main.mIngameManager.mR_EyeBallMaker.gameObject;
			
			
			// Any count other than 1 or 2 does nothing. For a single shot, a random value of 0
			// picks the left eye and any other value picks the right.
			if(count == 1){
					int type = MTRandom.Range(0, 2);
					if(type == 0){
						mLeftEyeShot.SetActive(true);
						StartCoroutine(delayShoot("Single_L"));
					}else{
						mRightEyeShot.SetActive(true);
						StartCoroutine(delayShoot("Single_R"));
					}
				}else if(count == 2){
				mLeftEyeShot.SetActive(true);
				mRightEyeShot.SetActive(true);
				StartCoroutine(delayShoot("Double"));
			}
	}

	IEnumerator delayShoot(string type){
		yield return new WaitForSeconds(1.2f);
		switch(type){
			case "Single_L":
				
				mLeftEyeShot.SetActive(false);
				mLeftEyeBall.transform.position = mLeftEyeShot.transform.position;
				// The left tilt comes from Range(0, 40) and the right from Range(-40, 0), so the
				// two sides lean in opposite directions.
				mLeftEyeBall.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, MTRandom.Range(0, 40)));
				LBall();
			break;
			case "Single_R":
				
				mRightEyeShot.SetActive(false);
				mRightEyeBall.transform.position = mRightEyeShot.transform.position;
				mRightEyeBall.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, MTRandom.Range(-40, 0)));
				RBall();
			break;
			case "Double":
				mLeftEyeShot.SetActive(false);
				mRightEyeShot.SetActive(false);
				mLeftEyeBall.transform.position = mLeftEyeShot.transform.position;
				mRightEyeBall.transform.position = mRightEyeShot.transform.position;

				mLeftEyeBall.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, MTRandom.Range(0, 40)));
				mRightEyeBall.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, MTRandom.Range(-40, 0)));
				LBall();
				RBall();
			break;
		}
	}
	
	void LBall(){
		int total = mLeftEyeBall.transform.childCount;
		for(int i = 0; i < total; i++){
			Transform child = mLeftEyeBall.transform.GetChild(i);
			SetVisible(child.gameObject, true);
			// Every child must carry a DeactiveThisTimed component. Its Reset is called after the
			// child is made visible, and the child's local position is zeroed so it starts at the
			// root's origin.
			child.GetComponent<DeactiveThisTimed>().Reset();
			child.localPosition = Vector3.zero;
		}
	}
	
	void RBall(){
		int total = mRightEyeBall.transform.childCount;
		for(int i = 0; i < total; i++){
			Transform child = mRightEyeBall.transform.GetChild(i);
			SetVisible(child.gameObject, true);
			child.GetComponent<DeactiveThisTimed>().Reset();
			child.localPosition = Vector3.zero;
		}
	}
	
	    /// <summary>
	    /// Only the object and its direct children are switched; deeper descendants keep their own
	    /// active state.
	    /// </summary>
	    void SetVisible(GameObject obj , bool type){

	        obj.SetActive(type);

	        for(int i = 0; i< obj.transform.childCount; i ++){
	            obj.transform.GetChild(i).gameObject.SetActive(type);
	        }
	    }
}
