/*
 * Loads the player's profile from the UserData text resource at construction and keeps the first
 * element of its User array as DATA. Every property reads its value from DATA on each access,
 * using the matching Property member name as the JSON key, so renaming an enum member changes the
 * key that is looked up.
 */
using UnityEngine;
using LitJson;

public class UserDB
{
    /// <summary>
    /// Member names are used verbatim as JSON keys through ToString, so they must match the field
    /// spelling in the resource.
    /// </summary>
    public enum Property
    {
        Name,
        Id,
        Avatar,
        Level,
        Gold,
        Crystal,
        Score,
        Can,
        Rest,
        AvatarDB,           //아바타 DB
        AvatarLv,   
        Item,
        Url,
        Mission,
    }

    private MainLoop mMain;
    /// <summary>
    /// Each GetUserData call replaces this object, and because it is public the properties reflect
    /// whatever object was assigned last.
    /// </summary>
    public JSONObject DATA;

    public UserDB()
    {
        GetUserData();
    }

    public void GetUserData()
    {
        // The as-cast yields null if the resource is missing or is not a TextAsset, and tt.text
        // then throws NullReferenceException.
        TextAsset tt = Resources.Load("UserData") as TextAsset;

        JSONObject orgin = new JSONObject(tt.text);
        var first = orgin.GetJSONArray("User");
        // Only the first entry of the User array is used; any later entries are ignored.
        DATA = first[0];
    }

    public string Name
    {
        get
        {
            return DATA.GetString(Property.Name.ToString());
        }
    }

    public string Id
    {
        get
        {
            return DATA.GetString(Property.Id.ToString());
        }
    }

    public int Avatar
    {
        get
        {
            return DATA.GetInt(Property.Avatar.ToString());
        }
    }

    public int Level
    {
        get
        {
            return DATA.GetInt(Property.Level.ToString());
        }
    }

    public int Gold
    {
        get
        {
            return DATA.GetInt(Property.Gold.ToString());
        }
    }

    public int Crystal
    {
        get
        {
            return DATA.GetInt(Property.Crystal.ToString());
        }
    }

    public int Score
    {
        get
        {
            return DATA.GetInt(Property.Score.ToString());
        }
    }

    public int Can
    {
        get
        {
            return DATA.GetInt(Property.Can.ToString());
        }
    }

    public int Rest
    {
        get
        {
            return DATA.GetInt(Property.Rest.ToString());
        }
    }

    public int[] AvatarDB
    {
        get
        {
            return DATA.GetIntArray(Property.AvatarDB.ToString());
        }
    }

    public int[] AvatarLv
    {
        get
        {
            return DATA.GetIntArray(Property.AvatarLv.ToString());
        }
    }

    public int[] Item
    {
        get
        {
            return DATA.GetIntArray(Property.Item.ToString());
        }
    }

    public string Url
    {
        get
        {
            return DATA.GetString(Property.Url.ToString());
        }
    }

    public string[] Mission
    {
        get
        {
            return DATA.GetStringArray(Property.Mission.ToString());
        }
    }
}
