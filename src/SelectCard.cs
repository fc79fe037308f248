/*
 * Holds a Card and a Stat reference for other code to read.
 */
using UnityEngine;

public class SelectCard : MonoBehaviour {

	public Card mCard;
	public Stat mStat;

}
