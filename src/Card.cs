/*
 * Displays one avatar card by activating one child object per visual slot, chosen by the avatar's
 * ChId or Grade, then lighting a number of stars that depends on level and grade. Equip and
 * UnEquip switch the equip and select lines and also write the Default flag of the same avatar in
 * the global avatar store.
 */
using UnityEngine;


public class Card : MonoBehaviour {		
	public GameObject[] mName;
	public GameObject[] mClass;
	public GameObject[] mCharacter;
	public GameObject[] mStar;
	public GameObject[] mCard;
	public GameObject[] mBack;
	public GameObject mEquipLine;
	public GameObject mSelectLine;
	public GameObject mCheck;
	public AvatarInfo mAvatarInfo;
	
	public void SetCard(AvatarInfo info){
		mAvatarInfo = info;
		//Name
		SetVisible(mName, false);
		// ChId and Grade are 1-based, so ChId 1 maps to element 0, and the arrays need at least as
		// many elements as the largest value.
		mName[(info.ChId - 1)].SetActive(true);
		
		//Character
		SetVisible(mCharacter, false);
		mCharacter[(info.ChId - 1)].SetActive(true);
		
		//class
		SetVisible(mClass, false);
		mClass[(info.Grade - 1)].SetActive(true);
		
		//card
		SetVisible(mCard, false);
		mCard[(info.Grade - 1)].SetActive(true);
		
		// Higher grades need more levels per star; Lv 5 lights five stars at grade 1, three at
		// grade 2 (4/2 = 2, loop 0..2) and two at grade 3 (4/4 = 1); other grades leave the stars
		// untouched.
		if(info.Grade == 1){
			SetVisible(mStar, false);
			setStar(info.Lv-1);
		}else if(info.Grade == 2){
			SetVisible(mStar, false);
			setStar(((info.Lv-1)/2));
		}else if(info.Grade == 3){
			SetVisible(mStar, false);
			setStar(((info.Lv-1)/4));
		}
	}	
	
	private void SetVisible(GameObject[] obj, bool type){
		foreach(GameObject a in obj){
			a.SetActive(type);
		}
	}
	
	private void setStar(int length){
		//----------------------------------/강화된 레벨만큼 별을 켬
		for(int i=0;i<(length+1);i++){
			mStar[i].SetActive(true);
		}
	}
	
	public void Equip()
	{
		mEquipLine.SetActive(true);
		mSelectLine.SetActive(false);
		GlobalManager.instance.mGameDB.mAvatars[mAvatarInfo.Aid].Default = true;
	}
	public void UnEquip()
	{
		mEquipLine.SetActive(false);
		mSelectLine.SetActive(false);
		GlobalManager.instance.mGameDB.mAvatars[mAvatarInfo.Aid].Default = false;
	}
}
