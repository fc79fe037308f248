/*
 * Parses the ItemData text resource into a JSONObject once, in the constructor, and serves records
 * from its Item array wrapped in ItemInfo.
 */
using UnityEngine;

public class ItemDB
{
    /// <summary>
    /// ItemInfo reads JSON keys through ToString of these members, so renaming a member changes the
    /// key that is looked up.
    /// </summary>
    public enum DataType
    {
        Name = 0,
        Id, 
        Price, 
        Disc, 
        Atlas, 
    }

    public class ItemInfo
    {
        private readonly JSONObject mJson;
        public ItemInfo(JSONObject json)
        {
            mJson = json;
        }

        public string name
        {
            get { return mJson.GetString(DataType.Name.ToString()); }
        }
        
        public string id
        {
            get { return mJson.GetString(DataType.Id.ToString()); }
        }
        public int price
        {
            get { return mJson.GetInt(DataType.Price.ToString()); }
        }
        
        public string disc
        {
            get { return mJson.GetString(DataType.Disc.ToString()); }
        }
        
        public string atlas
        {
            get { return mJson.GetString(DataType.Atlas.ToString()); }
        }
    }

    public JSONObject DATA;


    public ItemDB()
    {
        TextAsset textAsset = Resources.Load("ItemData") as TextAsset;
		DATA = new JSONObject(textAsset.text);
    }

    /// <summary>
    /// Returns null for a negative or too-large index, and for any index when the Item array is
    /// missing (count 0).
    /// </summary>
    public ItemInfo GetItemInfo(int index)
    {
        if (index >= 0 && index < itemsCount)
        {
            return new ItemInfo(items[index]);
        }
        return null;
    }



    /// <summary>
    /// Fetches the array from DATA on every access, so itemsCount looks it up twice.
    /// </summary>
    public JSONObject[] items
    {
        get { return DATA.GetJSONArray("Item"); }
    }

    public int itemsCount
    {
        get
        {
            if (items != null)
            {
                return items.Length;
            }
            return 0;
        }
    }
}
