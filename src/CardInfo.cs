/*
 * Hides a card panel with its gold-card object, or shows that object and starts its fade.
 */
using UnityEngine;



public class CardInfo : MonoBehaviour {
	public Card mCard;
	public Stat mStat;
	public SpriteFadeTimeOut mGoldCard;
	
	public void close()
	{
		mGoldCard.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}
	public void Fade()
	{
		mGoldCard.gameObject.SetActive(true);
		mGoldCard.Fade();
	}
}
