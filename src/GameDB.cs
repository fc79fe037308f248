/*
 * Holds user and session data: currencies, per-run statistics, mission lists, avatars keyed by
 * int, a nested grade table and the friend list. Initialize resets only the per-run counters.
 * Currencies, mMaxScore, mMaxGem's siblings outside the reset, missions, avatars and friends are
 * left as they are.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameDB
{
    public AvatarInfo mNowAvatar;
    public AvatarInfo mBonusAvatar;

    public int mDailyBonusCash=0;
    public int mUserGold=0;
    public int mUserCash=10000;
    public int mUserCrystal=0;
    public int mUserCan=0;
    public DateTime mNextCan;

    public int mMaxScore=0;
    public int mGameScore=0;
    public int mDestroyFloor=0;
    public int mDestroyBuilding=0;
    public int mDestroyRobot=0;
    public int mMaxCombo=0;
    public int mMaxMegaSlash=0;
    public int mCritical=0;
    public int mGetGold=0;
    public int mTotalPoint=0;
    public int mMaxGem=0;

    public List<string> mMissionCompletedData=new List<string>();
    public List<string> mMissionCompleting = new List<string>();
    public Dictionary<int, AvatarInfo> mAvatars = new Dictionary<int, AvatarInfo>();

    public Dictionary<int, Dictionary<int, GradeInfo>> mGradeDict = new Dictionary<int, Dictionary<int, GradeInfo>>();

    public List<FriendInfo> mFriends = new List<FriendInfo>();
    /// <summary>
    /// Four item counts, all starting at zero.
    /// </summary>
    public int[] mItems = new int[]{0, 0, 0, 0};
    public int mBoosterID;

    public void Initialize()
    {
        mGameScore = 0;
        mDestroyFloor = 0;
        mDestroyBuilding = 0;
        mMaxCombo = 0;
        mMaxMegaSlash = 0;
        mCritical = 0;
        mGetGold = 0;
        mTotalPoint = 0;
        mMaxGem = 0;
        mDestroyRobot = 0;
    }

    public void SetUserGold(int gold)
    {
        // Stores gold after subtracting the shop's total item price. For example, 1000 gold with
        // 300 in items stores 700, and the result goes negative if the price is larger.
        mUserGold = gold - GlobalManager.instance.mShopDB.GetTotalItemPrice();
    }

    public FriendInfo mMyInfo;
}
