/*
 * Scene references for the equipped card's view, stats, default marker and tab.
 */
using UnityEngine;

public class EquipCard : MonoBehaviour 
{
	public Card mCard;
	public Stat mStat;
	public GameObject mDefault;
	public UILabel mTabLabel;
}
