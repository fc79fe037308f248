/*
 * Handles trigger hits on the player's collider, branching on the other object's name. Gems add to
 * a running total and fly to the GUI gold counter, whose iTween callback arrive updates the
 * display. Item pickups hand their effect to mMain.mIngameManager. Drill and Bomb enemies are
 * either knocked away for score and time or damage the player, depending on attack timing or
 * guard. Boss weapons either break on the guard or damage and shock the player. Coroutines delay
 * enemy explosions and hide the shock overlay afterwards.
 */
using UnityEngine;
using System.Collections;
public class CollisionManager : MonoBehaviour {
    public MainLoop mMain;
    public Camera mUICamera;
    /// <summary>
    /// Gold collected through this component. It only grows, and mMaxGem keeps the highest value
    /// seen.
    /// </summary>
    private int mGem;

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Gem") {
			mMain.Eff_Sound("Gem");
			GameObject effect = mMain.Eff_Prefab("Effect/Eff_img_GetGem",mMain.mGemPoint, true, "Effect/Eff_img_GetGem");
			effect.transform.localPosition = other.transform.localPosition + new Vector3(0,0,-10);
			GemControl pGem = other.gameObject.GetComponent<GemControl>();
			if(GlobalManager.instance.mShopDB.GoldUp == true)
			{
				// With GoldUp a gem worth 5 adds 10.
				mGem +=pGem.mGoldValue *2;
			}
			else{
				mGem +=pGem.mGoldValue;
			}
	        GlobalManager.instance.mGameDB.mMaxGem = Mathf.Max(mGem, GlobalManager.instance.mGameDB.mMaxGem);
            Vector3 pNowPos = other.transform.localPosition;
            pGem.IsGem = false;
            // The gem is moved onto layer 8 and under the GUI gem point, so its position from here
            // on is local to that GUI object.
            other.gameObject.layer = 8;
            other.transform.parent = mMain.mGemGUIPoint.transform;
            other.transform.localScale = new Vector3(3f, 3f, 1f);
            // The position is made relative to the character's height, scaled by 5 and shifted
            // down by half the screen height (integer division). For example, a gem at (10, 120,
            // 0) with the character at y 100 on an 800-pixel screen gives (50, -300, 0).
            Vector3 pCurPos = new Vector3(pNowPos.x, pNowPos.y - mMain.mCharacterControl.transform.position.y, pNowPos.z);
            other.transform.localPosition = pCurPos * 5 - new Vector3(0f, Screen.height / 2, 0);
            // Flies the gem in local space to (-375, 284, 0) in 0.5 s, then calls arrive on this
            // object with the gem.
            iTween.MoveTo(other.gameObject, iTween.Hash("x", -375f, "y", 284f, "z", 0, "time", 0.5f, "oncompletetarget", this.gameObject, "oncomplete", "arrive", "oncompleteparams", other.gameObject, "islocal", true));
        }
		if (other.name == "Hp") {
			mMain.Eff_Sound("Gem");
			// The item is marked as no longer collectible and hidden before its effect is applied.
			other.gameObject.GetComponent<ItemControl>().IsGem = false;
            other.gameObject.SetActive(false);
			mMain.mIngameManager.ManageHp();
        }

		if (other.name == "Damage") {
			mMain.Eff_Sound("Gem");
			other.gameObject.GetComponent<ItemControl>().IsGem = false;
			other.gameObject.SetActive(false);
			mMain.mIngameManager.ManageDamage();
        }

		if (other.name == "Shield") {
			mMain.Eff_Sound("Gem");
			other.gameObject.GetComponent<ItemControl>().IsGem = false;
			other.gameObject.SetActive(false);
			mMain.mIngameManager.ManageShieldTime();
        }
		if (other.name == "Magnetic") {
			mMain.Eff_Sound("Gem");
			other.gameObject.GetComponent<ItemControl>().IsGem = false;
			other.gameObject.SetActive(false);
			GameManager.IsMagnetic = true;
			mMain.mIngameManager.ManageMagneticTime();
        }

		if (other.name == "Drill" || other.name == "ZigZagDrill") {


			// While the boss status is Wait or Ready, drill hits are ignored entirely.
			if(mMain.mBuildingManager.mBossStatus == BuildingManager.BossStatus.Wait)return;
			if(mMain.mBuildingManager.mBossStatus == BuildingManager.BossStatus.Ready)return;
			// An attack counts only during animation frames 2 to 11 inclusive. Within that window
			// only a plain Drill is rewarded; a ZigZagDrill then has no effect.
			if(mMain.mPlayer.mAttacking == true && mMain.mPlayer.mAnimationFrame >=2  && mMain.mPlayer.mAnimationFrame <=11 )
			{
				if(other.name == "Drill")
				{
					
		            mMain.mIngameManager.mTimeZone.SetAddTime(0,50,true);
					mMain.mIngameManager.Bonus("+10",other.transform.position);
					GlobalManager.instance.mGameDB.mGameScore +=10;
		            EnemyControl pEnemy = other.gameObject.GetComponent<EnemyControl>();
		            // The knock-back x is mPos cast to int minus 1: a value of 0 sends the enemy
		            // left (-1), 2 sends it right (+1), and y 1 adds lift.
		            pEnemy.mDirection = new Vector3((int)mMain.mPos - 1, 1, 0);
		            pEnemy.mSpeed = 300f;
		            pEnemy.IsHit = true;
		            // The enemy keeps spinning away for 0.2 s before delayDead explodes it.
		            StartCoroutine(delayDead(other.gameObject));
		            mMain.mPlayer.Eff_Block("light");
				} 
			}
			else{
		        if(mMain.mPlayer.mGuard == true)
				{
                    mMain.mGameDB.mDestroyRobot++;
					mMain.mIngameManager.mTimeZone.SetAddTime(0,99,true);
					mMain.mIngameManager.Bonus("+15",other.transform.position);
					GlobalManager.instance.mGameDB.mGameScore +=15;

					EnemyControl pEnemy = other.gameObject.GetComponent<EnemyControl>();
					pEnemy.mDirection = new Vector3((int)mMain.mPos -1, 1, 0);
					pEnemy.mSpeed = 300f;
					pEnemy.IsHit = true;
					StartCoroutine(delayDead(other.gameObject));
					mMain.mPlayer.Eff_Block("light");
				}
				else{
					GameObject effect = mMain.Eff_Prefab("Effect/Eff_Destory_light",mMain.mEnemyPoint, true, "Effect/Eff_Destory_light");
					effect.transform.localPosition = other.transform.localPosition + new Vector3(0,-18,0);
					mMain.Eff_Sound("Explosion1");
					other.gameObject.SetActive(false);

					// Without attack or guard, the enemy blows up, the player loses 10 life and is
					// pushed down by 5.5 vertical speed.
					mMain.mPlayer.DemageLife(10);
					mMain.mPlayer.mVy -=5.5f;
				}
			}


        }
        // Bombs have no attack window; only the guard turns them into score.
        if (other.name == "Bomb") {

			if(mMain.mBuildingManager.mBossStatus == BuildingManager.BossStatus.Wait)return;
			if(mMain.mBuildingManager.mBossStatus == BuildingManager.BossStatus.Ready)return;
			if(mMain.mPlayer.mGuard == true)
			{
                mMain.mGameDB.mDestroyRobot++;
				mMain.mIngameManager.mTimeZone.SetAddTime(0,99,true);
				mMain.mIngameManager.Bonus("+15",other.transform.position);
				GlobalManager.instance.mGameDB.mGameScore +=15;
				
	            BombControl pEnemy = other.gameObject.GetComponent<BombControl>();
	            pEnemy.mDirection = new Vector3((int)mMain.mPos -1, 1, 0);
	            pEnemy.mSpeed = 300f;
	            pEnemy.IsHit = true;
	            StartCoroutine(delayDead(other.gameObject));
	            mMain.mPlayer.Eff_Block("light");
			}
			else{

				GameObject effect = mMain.Eff_Prefab("Effect/Eff_Destory_light",mMain.mEnemyPoint, true, "Effect/Eff_Destory_light");
				effect.transform.localPosition = other.transform.localPosition + new Vector3(0,0,0);
				mMain.Eff_Sound("Explosion1");
				other.gameObject.SetActive(false);
				
				mMain.mPlayer.DemageLife(10);
				mMain.mPlayer.mVy -=5.5f;
			}

            
        }
         
        // Every boss weapon hit spawns debris, rotated to face the other way, whether or not it is
        // blocked.
        if (other.name == "Boss/Weapon_Boss1" || other.name == "Boss/Weapon_Boss2" || other.name == "Boss/Weapon_Boss3") {
            GameObject effect = mMain.Eff_Prefab("Effect/Eff_ptr_ExplosionDebris_Small",
                mMain.mEnemyPoint, true, "Effect/Eff_ptr_ExplosionDebris_Small");
            effect.transform.position = other.transform.position;
			effect.transform.localRotation = Quaternion.Euler(new Vector3(0,-180,-180));
            
            if (mMain.mPlayer.mGuard == true)
            {
                other.gameObject.SetActive(false);
                
                mMain.mPlayer.Eff_Block("light");
                return;
            }
            else{
                other.gameObject.SetActive(false);
                mMain.mIngameManager.mElectricShock.SetActive(true);
                // The shock overlay is shared and is hidden 2 s later by delayShock.
                StartCoroutine(delayShock(other.gameObject,2));
                mMain.mPlayer.DemageLife(10);
                mMain.Eff_Sound("ElectricShock");
                mMain.mPlayer.mVy -= 5.5f;
            }
            

        }

    }

    /// <summary>
    /// Shows the current total, which may include gems collected while this one was flying, then
    /// hides the gem.
    /// </summary>
    private void arrive(GameObject gem) {
        mMain.mIngameManager.mMyGage.SetGold(mGem);
        gem.SetActive(false);
    }

    IEnumerator delayDead(GameObject obj)
    {
        yield return new WaitForSeconds(0.2f);
        explosionRobot(obj);
    }

    /// <summary>
    /// Same explosion as an unguarded hit: a light effect 18 units below the enemy, a sound, then
    /// the enemy is hidden.
    /// </summary>
    void explosionRobot(GameObject obj)
    {
        GameObject effect = mMain.Eff_Prefab("Effect/Eff_Destory_light", mMain.mEnemyPoint, true, "Effect/Eff_Destory_light");
        effect.transform.localPosition = obj.transform.localPosition + new Vector3(0,-18,0);
        mMain.Eff_Sound("Explosion1");
        obj.SetActive(false);
        
    }

    IEnumerator delayShock(GameObject obj,float time)
    {
        yield return new WaitForSeconds(time);
        mMain.mIngameManager.mElectricShock.SetActive(false);
    }
}
