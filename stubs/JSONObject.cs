// Stand-in for the Java-style JSONObject the scripts use, answering from LitJson: a missing key
// gives 0, false or null; ToString() gives the JSON.
using System.Collections;
using System.Linq;
using LitJson;

public class JSONObject
{
	readonly JsonData mData;

	public JSONObject(string json) { mData = JsonMapper.ToObject(json); }
	JSONObject(JsonData data) { mData = data; }

	JsonData Value(string key)
	{
		return mData.IsObject && ((IDictionary)mData).Contains(key) ? mData[key] : null;
	}

	static int Int(JsonData v)
	{
		return v == null ? 0 : v.IsInt ? (int)v : v.IsLong ? (int)(long)v : v.IsDouble ? (int)(double)v : v.IsString ? int.Parse((string)v) : 0;
	}

	static string Text(JsonData v)
	{
		return v == null ? null : v.IsString ? (string)v : v.ToJson();
	}

	public int GetInt(string key) { return Int(Value(key)); }

	public double GetDouble(string key)
	{
		JsonData v = Value(key);
		return v == null ? 0 : v.IsDouble ? (double)v : v.IsString ? double.Parse((string)v) : Int(v);
	}

	public bool GetBoolean(string key)
	{
		JsonData v = Value(key);
		return v != null && (v.IsBoolean ? (bool)v : v.IsString && bool.Parse((string)v));
	}

	public string GetString(string key) { return Text(Value(key)); }

	public JSONObject GetJSONObject(string key)
	{
		JsonData v = Value(key);
		return v == null ? null : new JSONObject(v);
	}

	public JSONObject[] GetJSONArray(string key)
	{
		JsonData v = Value(key);
		return v == null || !v.IsArray ? null : v.Cast<JsonData>().Select(d => new JSONObject(d)).ToArray();
	}

	public int[] GetIntArray(string key)
	{
		JsonData v = Value(key);
		return v == null || !v.IsArray ? null : v.Cast<JsonData>().Select(Int).ToArray();
	}

	public string[] GetStringArray(string key)
	{
		JsonData v = Value(key);
		return v == null || !v.IsArray ? null : v.Cast<JsonData>().Select(Text).ToArray();
	}

	public override string ToString() { return mData.ToJson(); }
}
