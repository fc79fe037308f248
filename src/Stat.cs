/*
 * Fills a character stat panel. SetStat shows an avatar's level progress and each stat as a label
 * and a bar scaled by a fixed maximum. CompareStat then sets an arrow per stat against the stats
 * kept from the last SetStat, so SetStat must run first. ClearStat blanks the labels and bars but
 * leaves the arrows as they are.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stat : MonoBehaviour {
	public UILabel mLv;
	public UISprite mLvSp;
	
	public UILabel mDemage;
	public UISprite mDemageSp;
	public UILabel mDef;
	public UISprite mDefSp;
	public UILabel mReach;
	public UISprite mReachSp;
	public UILabel mCritical;
	public UISprite mCriticalSp;
	public UILabel mSpeed;
	public UISprite mSpeedSp;
	public UILabel mGage;
	public UISprite mGageSp;
	public UILabel mSpec;
	public UISprite mSpecSp;
	public UISprite mStatBg;
	public UISprite[] mArrow;

	CharacterStatDetail stat;
	CharacterStatDetail mEquipStat;
	float[] listA;
	float[] listB;
	/// <summary>
	/// Level cap per grade, read with Grade-1, so grades 1 to 3 are valid: grade 2 shows "Lv.x/10".
	/// </summary>
	int[] mClass = new int[]{5,10,20};

	public void SetStat(AvatarInfo info){
		mLv.text = "Lv."+info.Lv+"/"+mClass[info.Grade-1];
		// The grade map, and then the current level's entry, must exist or the lookups throw.
		Dictionary<int,GradeInfo> gradeDict = GlobalManager.instance.mGameDB.mGradeDict[info.Grade];
		Debug.Log("Grade : "+ info.Grade +" : Lv " +info.Lv+" : Xp" + info.Xp+"/"+gradeDict[info.Lv].Xp);
		mLvSp.fillAmount = 0;
		// The float cast prevents integer division, which would give 0 below a full bar. Xp 30
		// against 120 needed gives 0.25.
		mLvSp.fillAmount = (float)info.Xp/gradeDict[info.Lv].Xp;
		
		stat = GlobalManager.instance.mCharacterStatDB.GetCharacterStatDetail(info.ChId,info.Grade,info.Lv);
		mDemage.text = stat.Damege.ToString();
		// Each divisor is the bar's full value: Damege 125 fills half of 250, and Critical 5 fills
		// half of 10.
		mDemageSp.fillAmount = stat.Damege/250f;
		mDef.text = stat.Defence.ToString();
		mDefSp.fillAmount = stat.Defence/100f;
		mReach.text = stat.Disposition.ToString();
		mReachSp.fillAmount = stat.Disposition/100f;
		mCritical.text = stat.Critical.ToString();
		mCriticalSp.fillAmount = stat.Critical/10f;
		mSpeed.text = stat.Speed.ToString();
		mSpeedSp.fillAmount = stat.Speed/10f;
		mGage.text = stat.Cooltime.ToString();
		mGageSp.fillAmount = stat.Cooltime/100f;
		mSpec.text = stat.Special.ToString();
		mSpecSp.fillAmount = stat.Special/1f;
	}

	public void ClearStat(){
		mLv.text = "Lv."+0+"/"+0;
		mDemage.text = string.Empty;
		mDemageSp.fillAmount = 0;
		mDef.text = string.Empty;
		mDefSp.fillAmount = 0;
		mReach.text = string.Empty;
		mReachSp.fillAmount = 0;
		mCritical.text = string.Empty;
		mCriticalSp.fillAmount = 0;
		mSpeed.text = string.Empty;
		mSpeedSp.fillAmount = 0;
		mGage.text = string.Empty;
		mGageSp.fillAmount = 0;
		mSpec.text = string.Empty;
		mSpecSp.fillAmount = 0;
	}

	public void CompareStat(AvatarInfo info){
		mEquipStat = GlobalManager.instance.mCharacterStatDB.GetCharacterStatDetail(info.ChId,info.Grade,info.Lv);
		// Positive differences mean the compared avatar is higher; arrow slots 0 to 6 follow the
		// stat order above.
		setArrow(mEquipStat.Damege - stat.Damege,0);
		setArrow(mEquipStat.Defence - stat.Defence,1);
		setArrow(mEquipStat.Disposition - stat.Disposition,2);
		setArrow(mEquipStat.Critical - stat.Critical,3);
		setArrow(mEquipStat.Speed - stat.Speed,4);
		setArrow(mEquipStat.Cooltime - stat.Cooltime,5);
		setArrow(mEquipStat.Special - stat.Special,6);
	}

	/// <summary>
	/// A higher value shows a red arrow, and a lower one shows a green arrow flipped by the
	/// negative y scale. An equal value hides the arrow, so mArrow needs seven entries.
	/// </summary>
	void setArrow(int diff,int idx){
		if(diff>0){
			mArrow[idx].gameObject.SetActive(true);
			mArrow[idx].transform.localScale = new Vector3(15,12,1);
			mArrow[idx].color = Color.red;
		}else if(diff==0){
			mArrow[idx].gameObject.SetActive(false);
		}else if(diff<0){
			mArrow[idx].gameObject.SetActive(true);
			mArrow[idx].transform.localScale = new Vector3(15,-12,1);
			mArrow[idx].color = Color.green;
		}
	}
}
