/*
 * Loads the FriendData text asset from Resources at construction and parses it into JSON. friends
 * reads the "Rank" array, and GetFriendInfo wraps one of its elements in a FriendInfo. Each
 * FriendInfo property looks up the key named after a FriendDataType value.
 */
using UnityEngine;

public class FriendData  {
	

	public JSONObject DATA;


	public FriendData(){

		var file = (TextAsset) Resources.Load("FriendData");

		// If the resource is missing, file is null and reading file.text throws.
		DATA = new JSONObject(file.text);

	}

	public JSONObject[] friends{
		get{
			// The array is looked up again on every access; friendsCount and GetFriendInfo each
			// read it more than once.
			return DATA.GetJSONArray("Rank");
		}
	}

	public int friendsCount{
		get{
			if(friends != null)
				return friends.Length;
			return 0;
		}
	}


	public enum FriendDataType{
		Name,
		Id,
		Character,
		Grade,
		Send,
		Record,
		Url
	}

	public class FriendInfo{

		JSONObject mJson;

		public	FriendInfo(JSONObject json){
			mJson = json;
		}

		public string name{
			get {
				#pragma warning disable 612,618
				// The key is the enum member's name, so FriendDataType.Name becomes "Name". JSON
				// keys must match the member names exactly.
				return mJson.GetString(FriendData.FriendDataType.Name.ToString());
				#pragma warning restore 612,618
			}
		}

		public int id{
			get {
				#pragma warning disable 612,618
				return mJson.GetInt(FriendDataType.Id.ToString());
				#pragma warning restore 612,618
			}
		}

		public string character{
			get {
				#pragma warning disable 612,618
				return mJson.GetString(FriendDataType.Character.ToString());
				#pragma warning restore 612,618
			}
		}

		public int grade{
			get {
				#pragma warning disable 612,618
				return mJson.GetInt(FriendDataType.Grade.ToString());
				#pragma warning restore 612,618
			}
		}

		public int send{
			get {
				#pragma warning disable 612,618
				return mJson.GetInt(FriendDataType.Send.ToString());
				#pragma warning restore 612,618
			}
		}

		public int record{
			get {
				#pragma warning disable 612,618
				return mJson.GetInt(FriendDataType.Record.ToString());
				#pragma warning restore 612,618
			}
		}

		public string url{
			get {
				#pragma warning disable 612,618
				return mJson.GetString(FriendDataType.Url.ToString());
				#pragma warning restore 612,618
			}
		}


	}

	public FriendInfo GetFriendInfo(int index){
		// A negative or too-large index returns null instead of throwing.
		if( index >= 0 && index < friendsCount){
			return new FriendInfo(friends[index]);
		}
		return null;
	}

}
