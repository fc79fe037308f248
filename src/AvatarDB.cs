/*
 * Loads the AvatarInfo text resource once, at construction, parses it as JSON and exposes its
 * Avatar array as indexed entries. ItemInfo wraps one entry and reads each field under the key
 * spelled like the matching DataType member, so the enum names must match the JSON keys exactly.
 * GetAvatarInfo checks the index against dataCount before wrapping data[index].
 */
using UnityEngine;

public class AvatarDB 
{
	public enum DataType
	{
		Name = 0,
		Demage,
		Critical,
		Reach,
		Splash,
		DemageMax,
		CriticalMax,
		ReachMax,
		SplashMax,
	}
	
	public JSONObject DATA;
	
	public AvatarDB()
	{
		// If the resource is missing or is not a TextAsset, asset is null and the next line
		// throws.
		TextAsset asset = Resources.Load("AvatarInfo") as TextAsset;		
		DATA = new JSONObject(asset.text);
	}	
	
	public class ItemInfo
	{
		readonly JSONObject mJson;
		public ItemInfo(JSONObject json)
		{
			mJson = json;
		}
		
		public string name
		{ get{ return mJson.GetString(AvatarDB.DataType.Name.ToString()); } }
		public string[] demage
		{ get{ return mJson.GetStringArray(AvatarDB.DataType.Demage.ToString()); } }
		public string[] critical
		{ get{ return mJson.GetStringArray(AvatarDB.DataType.Critical.ToString()); } }
		public string[] reach
		{ get{ return mJson.GetStringArray(AvatarDB.DataType.Reach.ToString());} }
		public string[] splash
		{ get{ return mJson.GetStringArray(AvatarDB.DataType.Splash.ToString()); } }
		public int demagemax
		{ get{ return mJson.GetInt(AvatarDB.DataType.DemageMax.ToString()); } }
		public int criticalmax
		{ get{ return mJson.GetInt(AvatarDB.DataType.CriticalMax.ToString()); } }
		public int reachmax
		{ get{ return mJson.GetInt(AvatarDB.DataType.ReachMax.ToString()); } }
		public int splashmax
		{ get{ return mJson.GetInt(AvatarDB.DataType.SplashMax.ToString()); } }
	}
	
	public ItemInfo GetAvatarInfo(int index)
	{
		if( index >= 0 && index < dataCount )
		{
			return new ItemInfo(data[index]);
		}
		// Any out-of-range index returns null, and so does every index when dataCount is 0.
		return null;
	}	
	
	
	
	
	/// <summary>
	/// Reads the array from DATA again on each access, so dataCount and GetAvatarInfo each repeat
	/// the lookup.
	/// </summary>
	public JSONObject[] data
    {
        get 
		{ 
			return DATA.GetJSONArray( "Avatar" ); 
		}
    }
	public int dataCount
    {
        get 
		{ 
			if( data != null )
				return data.Length;
			else
				return 0;
		}
    }
}
