// ShopData.cs	//
using UnityEngine;
using LitJson;

public class ShopData {
	public JSONObject DATA;
	
	public enum DataType{
		Disc = 0,
		Id,
		Count,
		Price,
	}
	
	/// <summary>
	/// Wraps one shop entry; each property looks up its key by the DataType enum name ("Disc",
	/// "Id", "Count", "Price") on every access.
	/// </summary>
	public class ShopInfo{
		#region constructor
		private readonly JSONObject mJson;
		public ShopInfo(JSONObject json) {
			this.mJson = json;
		}
		#endregion
		
		#region variables
		public string disc {
			get {
				return this.mJson.GetString (DataType.Disc.ToString ());
			}
		}
		
		public int id{
			get{
				return this.mJson.GetInt(DataType.Id.ToString ());
			}
		}
		public int count {
			get {
				return this.mJson.GetInt (DataType.Count.ToString ());
			}
		}
		public double price {
			get {
				return this.mJson.GetDouble (DataType.Price.ToString ());
			}
		}
		#endregion
	}
	
	public ShopData(){
		TextAsset asset = Resources.Load ("ShopData") as TextAsset;
		
		DATA = new JSONObject (asset.text);
	}
	string mSection;
	/// <summary>
	/// Stores the section so shop and shopCount read that array, and returns null for an index
	/// outside 0 to count-1. Each shop access looks the array up again.
	/// </summary>
	public ShopInfo GetDataInfo(string section,int index) {
		mSection = section;
		if(index>=0&&index<shopCount){
			return new ShopInfo(shop[index]);
		}
		
		return null;
	}
	
	#region variables
	public JSONObject[] shop {
		get {
			return DATA.GetJSONArray (mSection);
		}
	}
	
	public int shopCount {
		get {
			if (shop != null)
				return shop.Length;
			
			return 0;
		}
	}
	#endregion
}
