/*
 * Holds a mission's title, description and reward as strings; a always returns a new empty array.
 */
using UnityEngine;

public class MissionManager
{
    public string mMissionTitle;
    public string mMissionDisc;
    public string mRewardType;
    public string mRewardCount;

    public string[] a
    {
        get
        {
            return new string[] { };
        }
        set
        {

        }
    }
}
