/*
 * Shows one life icon as full or lost by switching between two child objects.
 */
using UnityEngine;

public class Life : MonoBehaviour {
	public GameObject[] mLife;
	
	public void SetLife(bool islive) {
		if(islive) {
			// Entry 0 is the full icon and entry 1 the lost one; exactly one is left active.
			mLife[0].SetActive(true);	
			mLife[1].SetActive(false);	
		} else {
			mLife[0].SetActive(false);	
			mLife[1].SetActive(true);	
		}
	}
}
