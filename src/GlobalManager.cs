/*
 * Persistent singleton that holds the user's data and runs the startup chain. The chain is Login →
 * OnLogin → GetGradeInfo → OnGradeInfoComplete → GetLevelData → LoadLevelData → GetDailyWage →
 * OnDailyWage, which then loads the Lobby scene. Each step passes mServer this object and the name
 * of the next callback. On a null response a step hides the loading screen and shows a popup. The
 * popup gets the names of the matching retry method here (relogin, regrade, represet, rewage) or
 * quit. It also checks funds before purchases and keeps a name-keyed pool of sound-effect objects.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class GlobalManager : MonoBehaviour {
    public GameObject mLoading;
    public GameObject mDim;
	public UISprite mDimBG;
    public BGMControl mBGM;
	public FadeInOut mFadeInOut;

    public BuyPop mBuyPop;
    public BuyPop mBuyCardPackPop;
    public NormalPop mNormalPop;
    public GameDB mGameDB;
    public UserDB mUserDB;
    public JSONObject mMissionData;

    public Indicator mIndicator;	
    public CardManager mCardManager;
    public CardView mCardView;
    public bool IsGameToReady = false;

    public Server mServer;
	
	public CharacterStatDB mCharacterStatDB;
	public ShopDB mShopDB;

    public Transform mSoundPoint;

	 /// <summary>
	 /// Cached on first access by a scene search. OnApplicationQuit clears it, so later access
	 /// searches again.
	 /// </summary>
	 private static GlobalManager g_Instance = null;
    public static GlobalManager instance {
        get {
            if (g_Instance == null) {
                g_Instance = FindObjectOfType (typeof(GlobalManager)) as GlobalManager;
            }
            return g_Instance;
        }
    }

    void OnApplicationQuit () {

		g_Instance = null;
	}

	// Use this for initialization
	void Start () {
        // Keeps this object, and all data cached on it, alive across the scene loads that follow.
        DontDestroyOnLoad(this.gameObject);

        mUserDB = new UserDB();
        mGameDB = new GameDB();
        // Currency is seeded from local storage here; a successful login overwrites it with server
        // values.
        mGameDB.mUserCan = mUserDB.Can;
        mGameDB.mUserGold = mUserDB.Gold;
        mGameDB.mUserCrystal = mUserDB.Crystal;

        // A missing MissionData resource makes textData null and this step throws.
        TextAsset textData = Resources.Load("MissionData") as TextAsset;
        mMissionData = new JSONObject(textData.text);
        foreach (string mission in instance.mUserDB.Mission)
        {
            mGameDB.mMissionCompletedData.Add(mission);
        }

        // 사운드 세팅창에서 넘어온 BGM, FX세팅
        string bgm = PlayerPrefs.GetString("Slash/Test/BGM");
        // An unset preference counts as on, so sound starts enabled on first run; any value other
        // than "On" turns it off.
        if (string.IsNullOrEmpty(bgm) || bgm == "On")
            GameManager.IsBGM = true;
        else
            GameManager.IsBGM = false;
        string fx = PlayerPrefs.GetString("Slash/Test/FX");
        if (string.IsNullOrEmpty(fx) || fx == "On")
            GameManager.IsFX = true;
        else
            GameManager.IsFX = false;

        mCharacterStatDB = new CharacterStatDB();
        mShopDB = new ShopDB();
	}

    public void UpdateUserDB() {
        mUserDB = new UserDB();
    }

    /// <summary>
    /// type shows or hides both the loading indicator and the dim layer. isdim picks dim alpha 0.5
    /// or 0. Example: SetLoading(true) gives alpha 0, and SetLoading(false) always leaves alpha at
    /// 0.5 with the dim hidden.
    /// </summary>
    public void SetLoading(bool type, bool isdim = false) {
        
        mLoading.SetActive(type);
        mDim.SetActive(type);
		if(isdim) mDimBG.alpha = 0.5f;
		else mDimBG.alpha = 0f;

        if (!type)
            mDimBG.alpha = 0.5f;
    }

	public void DimControl(float value) {
		mDim.SetActive(true);
		mDimBG.alpha = value;
	}
	
    public void Login() {
        mServer.Login(gameObject, "OnLogin");
    }

    public void ReLogin(){
        mServer.Login(gameObject, "OnReLogin");
    }

    /// <summary>
    /// Parses the same fields as OnLogin but does not continue the startup chain, and the loading
    /// screen is hidden first in every case.
    /// </summary>
    public void OnReLogin(object data) {
        SetLoading(false, false);

        JSONObject obj = data as JSONObject;
        if (obj == null) {
            mNormalPop.SetNormalPop(getLoc("LoginError"), getLoc("ConnectionErrorOkQuit"), false, getLoc("Ok"), getLoc("Cancel"), gameObject, new string[] { "relogin", "quit" }, string.Empty);
        } else {

            mGameDB.mUserCan = obj.GetInt("Can");
            mGameDB.mUserGold = obj.GetInt("Gold");
            mGameDB.mUserCrystal = obj.GetInt("Crystal");
          
            mGameDB.mNextCan = DateTime.Parse(obj.GetString("NextCan"));
            Debug.Log("OnReLogin and NextCan Time");
            Debug.Log(mGameDB.mNextCan);

            mGameDB.mBoosterID = obj.GetInt("Booster");

            // The avatar table is replaced, not merged. A repeated AId in the array makes Add
            // throw.
            mGameDB.mAvatars = new Dictionary<int, AvatarInfo>();
            JSONObject[] avatarArray = obj.GetJSONArray("Avatars");
            foreach (JSONObject avatar in avatarArray) {
                AvatarInfo info = new AvatarInfo();
                info.Aid = avatar.GetInt("AId");
                info.ChId = avatar.GetInt("ChId");
                info.Grade = avatar.GetInt("Grade");
                info.Lv = avatar.GetInt("Lv");
                info.Xp = avatar.GetInt("Xp");
                info.Default = avatar.GetBoolean("IsDefault");
                mGameDB.mAvatars.Add(info.Aid, info);
            }

        }

    }
	
	/// <summary>
	/// On success the loading screen stays up, because the chain continues through the later
	/// callbacks.
	/// </summary>
	public void OnLogin(object data) {
		
		JSONObject obj = data as JSONObject;
		Debug.Log("OnLogin : " + obj);
		
		if(obj == null) {
			SetLoading(false, false);
			mNormalPop.SetNormalPop(getLoc("LoginError"), getLoc("ConnectionErrorOkQuit"), false, getLoc("Ok"),getLoc("Cancel"), gameObject, new string[]{"relogin", "quit"}, string.Empty); 
			return;
		} else {
			 
			mGameDB.mUserCan = obj.GetInt("Can");
	        mGameDB.mUserGold = obj.GetInt("Gold");
	        mGameDB.mUserCrystal = obj.GetInt("Crystal");

	        // DateTime.Parse throws if NextCan is missing or unparsable.
	        mGameDB.mNextCan = DateTime.Parse(obj.GetString("NextCan"));
	        Debug.Log("OnLogin and NextCan Time");
	        Debug.Log(mGameDB.mNextCan);
	        Debug.Log(DateTime.Now);

	        mGameDB.mBoosterID = obj.GetInt("Booster");

	        mGameDB.mAvatars = new Dictionary<int, AvatarInfo>();
	        JSONObject[] avatarArray = obj.GetJSONArray("Avatars");
	        foreach (JSONObject avatar in avatarArray) {
	            AvatarInfo info = new AvatarInfo();
				info.Aid = avatar.GetInt("AId");
	            info.ChId = avatar.GetInt("ChId");
				info.Grade = avatar.GetInt("Grade");
	            info.Lv = avatar.GetInt("Lv");
				info.Xp = avatar.GetInt("Xp");
				info.Default = avatar.GetBoolean("IsDefault");
	            mGameDB.mAvatars.Add(info.Aid, info);
	        }
	    
		}
		
		
		instance.mServer.GetGradeInfo(gameObject, "OnGradeInfoComplete");
        
	}
	
	
	void OnGradeInfoComplete(JSONObject obj) {
		// Cleared before the null check, so a failed fetch leaves the table empty until regrade
		// succeeds.
		mGameDB.mGradeDict.Clear();
	
		if(obj == null) {
			SetLoading(false, false);
			mNormalPop.SetNormalPop(getLoc("ConnectionError"), getLoc("ConnectionErrorOkQuit"), false, getLoc("Ok"),getLoc("Cancel"), gameObject, new string[]{"regrade", "quit"}, string.Empty);
			return;
		} else {
			JSONObject[] gradeArray = obj.GetJSONArray("Items");
			Debug.Log("grade...");
			foreach (JSONObject o in gradeArray) {
				GradeInfo info = new GradeInfo();
				info.Grade = o.GetInt("Grade");
				info.Lv = o.GetInt("Lv");
				info.Xp = o.GetInt("Xp");
				info.Exp = o.GetInt("Exp");
				info.Gold = o.GetInt("Gold");
	
				// Builds a two-level table grade → level → entry. A repeated (Grade, Lv) pair
				// makes the inner Add throw.
				if(!mGameDB.mGradeDict.ContainsKey(info.Grade)) {
					mGameDB.mGradeDict.Add(info.Grade, new Dictionary<int,GradeInfo>());
				}
				
				mGameDB.mGradeDict[info.Grade].Add(info.Lv, info);
			}
		
		}
		// Third step of the startup chain; a failed grade fetch has returned above.
		mServer.GetLevelData(gameObject, "LoadLevelData");
	}
	
	void LoadLevelData(JSONObject json) {
		// Stats are cleared up front, so a null response leaves none until represet reloads them.
		instance.mCharacterStatDB.ClearAll();
		
		if(json == null) {
			SetLoading(false, false);
			mNormalPop.SetNormalPop(getLoc("ConnectionError"), getLoc("ConnectionErrorOkQuit"), false, getLoc("Ok"),getLoc("Cancel"), gameObject, new string[]{"represet", "quit"}, string.Empty);
			return;
		}
		
		// The JSONObject is converted to text and reparsed, so it can be indexed as LitJson data.
		JsonData levelJson = LitJson.JsonMapper.ToObject(json.ToString());
		
		//사무라이 데이터 분류
		JsonData ss1 = levelJson["list"][0]; //사무라이 1급
		JsonData ss2 = levelJson["list"][1]; //사무라이 2급
		JsonData ss3 = levelJson["list"][2]; //사무라이 3급
		//닌자 데이터 분류
		JsonData ni1 = levelJson["list"][3]; //닌자 1급
		JsonData ni2 = levelJson["list"][4]; //닌자 2급
		JsonData ni3 = levelJson["list"][5]; //닌자 3급
		//무사 데이터 분류
		JsonData mu1 = levelJson["list"][6]; //무사 1급
		JsonData mu2 = levelJson["list"][7]; //무사 2급
		JsonData mu3 = levelJson["list"][8]; //무사 3급
		
		
		instance.mCharacterStatDB.AddCharacterStat(1, 1, ss1);
		instance.mCharacterStatDB.AddCharacterStat(1, 2, ss2);
		instance.mCharacterStatDB.AddCharacterStat(1, 3, ss3);
		
		instance.mCharacterStatDB.AddCharacterStat(2, 1, ni1);
		instance.mCharacterStatDB.AddCharacterStat(2, 2, ni2);
		instance.mCharacterStatDB.AddCharacterStat(2, 3, ni3);
		
		instance.mCharacterStatDB.AddCharacterStat(3, 1, mu1);
		instance.mCharacterStatDB.AddCharacterStat(3, 2, mu2);
		instance.mCharacterStatDB.AddCharacterStat(3, 3, mu3);
		
		
		mServer.GetDailyWage(gameObject, "OnDailyWage");
		
	}
	
	void regrade() {
		SetLoading(true, false);
		instance.mServer.GetGradeInfo( gameObject, "OnGradeInfoComplete");
		
	}
	
	void represet() {
		SetLoading(true, false);
		mServer.GetLevelData(gameObject, "LoadLevelData");
	}
	
	void OnDailyWage(JSONObject obj) {
		
		
		// A nonzero Code skips the bonus and goes straight to the lobby, so the popup below is
		// reached only for a null response.
		if(obj != null && obj.GetInt("Code") != 0) {
				Application.LoadLevelAsync("Lobby");
			return;
		}
		
	
		
		if(obj == null || obj.GetInt("Code") != 0) {
			SetLoading(false, false);
			mNormalPop.SetNormalPop(getLoc("ConnectionError"), getLoc("ConnectionErrorOkQuit"), false, getLoc("Ok"),getLoc("Cancel"), gameObject, new string[]{"rewage", "quit"}, string.Empty);
			return;
		} else {
			Debug.Log(obj);
			// Code 0 means a bonus avatar was granted. It is added to the table and recorded with
			// its gold, so later screens can show it.
			AvatarInfo info = new AvatarInfo();
			info.Aid = obj.GetInt("AId");
			info.ChId = obj.GetInt("ChId");
			info.Grade = obj.GetInt("Grade");
			info.Lv = obj.GetInt("Lv");
			info.Xp = obj.GetInt("Xp");
			info.Default = false;
			
			mGameDB.mUserGold += obj.GetInt("Gold");
			
			// Throws if an avatar with this AId is already in the table.
			mGameDB.mAvatars.Add(info.Aid, info);
		
			Debug.Log("daily... aid " + info.Aid);
		
			mGameDB.mBonusAvatar = info;
			mGameDB.mDailyBonusCash = obj.GetInt("Gold");
		}
		
		Application.LoadLevelAsync("Lobby");
		
	}
	
	void rewage() {
		SetLoading(true, false);
		mServer.GetDailyWage(gameObject, "OnDailyWage");
		
	}

    /// <summary>
    /// Returns true when funds are short, and then also shows the error popup. Example: gold 100,
    /// sum 150 gives true; gold equal to sum gives false. CheckCrystal and CheckCan follow the same
    /// rule.
    /// </summary>
    public bool CheckGold(int sum) {
        if (mGameDB.mUserGold < sum) {
			buyerror(getLoc("NotEnoughGold"));
            return true;
        }

        return false;
    }

    public bool CheckCrystal(int sum) {
        if (mGameDB.mUserCrystal < sum) {
			buyerror(getLoc("NotEnoughCrystal"));
            return true;
        }
		
        return false;
    }

    public bool CheckCan(int sum) {
        if (mGameDB.mUserCan < sum) {
			buyerror(getLoc("NotEnoughCan"));
            return true;
        }

        return false;
    }

    void buyerror(string disc) {
        mNormalPop.SetNormalPop(getLoc("BuyError"), disc, true, string.Empty, getLoc("Ok"), gameObject, new string[] { string.Empty, string.Empty }, string.Empty);
    }

    void relogin() {
        SetLoading(true, false);
        mServer.Login(gameObject, "OnLogin");
    }

    void quit() {
        Application.Quit();
    }

    List<GameObject> mEffSound = new List<GameObject>();
    // Eff Sound
    public void Eff_Sound(string name) {
        
        GameObject obj = null;
        // An instance can be reused only once it is inactive again. A sound that is still playing
        // causes a second instance with the same name to be created.
        foreach (GameObject sound in mEffSound)
            if (sound.activeSelf == false && sound.name == name) { obj = sound; break; }

        if (obj == null) {
            obj = loadPrefab("Sounds/" + name);
            // Renaming drops the clone suffix Instantiate adds, so later calls can find this
            // instance by name.
            obj.name = name;
            mEffSound.Add(obj);
        }

        obj.transform.parent = mSoundPoint;
        obj.SetActive(true);
        // The prefab must carry DeactiveThisTimed and SoundControl components, or these calls
        // throw.
        obj.GetComponent<DeactiveThisTimed>().Reset();
        obj.GetComponent<SoundControl>().PlaySound();
    }

    GameObject loadPrefab(string url) {
        // Paths resolve under Resources/Prefab; a missing prefab leaves a null that Instantiate
        // cannot use.
        GameObject prefab = Resources.Load("Prefab/" + url) as GameObject;
        GameObject obj = Instantiate(prefab) as GameObject;
        return obj;
    }

    string getLoc(string key) {
        return Localization.instance.Get(key);
    }
}
