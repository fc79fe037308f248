/*
 * Loads a JSON text asset named MailData from Resources once per instance and exposes each entry
 * of its "Rank" array as a DataInfo. DataInfo reads its fields from the wrapped JSONObject on each
 * access, using the DataType enum names as keys.
 */
using UnityEngine;

public class MailData {
	#region Inner classes
	public class DataInfo
	{
		private readonly JSONObject mJson;
		
		public DataInfo(JSONObject json)
		{
			mJson = json;
		}

		public string name
		{
			get { return mJson.GetString(DataType.Name.ToString()); }
		}

		public string message
		{
			get { return mJson.GetString(DataType.Message.ToString()); }
		}

		public int count
		{
			get { return mJson.GetInt(DataType.Count.ToString()); }
		}

		public string type
		{
			get { return mJson.GetString(DataType.Type.ToString()); }
		}
		
		public string url
		{
			get { return mJson.GetString(DataType.Url.ToString()); }
		}
	}
	#endregion

	#region Fields
	public JSONObject DATA;
	#endregion

	#region Enums

	/// <summary>
	/// Member names are used as JSON keys through ToString, so renaming a member changes which
	/// field DataInfo reads.
	/// </summary>
	public enum DataType
	{
		Name,
		Message,
		Count,
		Type,
		Url,
	}
	#endregion

	public MailData ()
	{
		// Resources.Load gives null when no asset of that name exists, and asset.text then throws.
		TextAsset asset = Resources.Load("MailData") as TextAsset;
		DATA = new JSONObject (asset.text);
	}

	#region Propertys
	public JSONObject[] mails
	{
		get { return DATA.GetJSONArray("Rank"); }
	}
	#endregion

	#region API
	public int mailsCount
	{
		get
		{
			if(mails != null)
			{
				return mails.Length;
			}
			return 0;
		}
	}
	
	/// <summary>
	/// Returns null for an index outside 0 to mailsCount - 1, including when the array is absent.
	/// </summary>
	public DataInfo GetDataInfo(int index)
	{
		if(index >= 0 && index < mailsCount)
		{
			return new DataInfo(mails[index]);
		}
		return null;
	}
	
	#endregion

}
