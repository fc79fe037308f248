using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host does, on a data folder of the test's own.
static class Play
{
	public static string NewFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "slash-test-" + Guid.NewGuid());
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
		return dir;
	}

	public static GlobalManager Start(string folder = null, string scene = null)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder ?? NewFolder());
		Host.Start(scene);
		return GlobalManager.instance;
	}

	public static GameDB DB { get { return GlobalManager.instance.mGameDB; } }

	public static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

	// What the game prints while act runs.
	public static string Log(Action act)
	{
		StringWriter log = new StringWriter();
		TextWriter output = Console.Out;
		Console.SetOut(log);
		try { act(); } finally { Console.SetOut(output); }
		return log.ToString();
	}
}

// The database behind Server, read and written as the game does it.
static class Db
{
	static string Path { get { return UnityEngine.Application.persistentDataPath + "/data.bytes"; } }

	public static void Set(string column, object value)
	{
		Exec("Update Gamer Set " + column + "=? Where UUID = 1", Crypt.Encrypt(value));
	}

	public static void Exec(string sql, params object[] values)
	{
		SqlHelper helper = new SqlHelper();
		helper.Open(Path);
		helper.ExecQuery(sql, values);
		helper.Close();
	}

	public static int Get(string column, string from = "Gamer")
	{
		SqlHelper helper = new SqlHelper();
		helper.Open(Path);
		Query query = new Query(helper, "Select " + column + " From " + from);
		query.ReadRow();
		int value = int.Parse(Crypt.Decrypt(query.GetBlob(column)));
		query.Release();
		helper.Close();
		return value;
	}

	public static int Count(string where)
	{
		SqlHelper helper = new SqlHelper();
		helper.Open(Path);
		Query query = new Query(helper, "Select Count(*) AS CNT From GamerCard Where " + where);
		query.ReadRow();
		int value = query.GetInteger("CNT");
		query.Release();
		helper.Close();
		return value;
	}
}

// Receives a Server answer by name, as the game's own callbacks do.
class Answer : MonoBehaviour
{
	public JSONObject Last;
	void On(JSONObject data) { Last = data; }

	public static Answer Make() { return new GameObject("Answer").AddComponent<Answer>(); }
}

static class Cards
{
	// Adds cards to the database, then starts again so the login reads them.
	public static void Add(string folder, params int[][] cards)
	{
		SqlHelper helper = new SqlHelper();
		helper.Open(UnityEngine.Application.persistentDataPath + "/data.bytes");
		helper.ExecQuery("BEGIN");
		foreach (int[] c in cards)
			helper.ExecQuery("INSERT INTO GamerCard (CardId, CharId, Grade, Lv, Xp, IsDefault) VALUES (?,?,?,?,0,0)", c[0], c[1], c[2], c[3]);
		helper.ExecQuery("COMMIT");
		helper.Close();
		Play.Start(folder);
	}

	public static string Mini(int aid)
	{
		foreach (GameObject go in PlayerLoop.Objects())
			if (go.name.EndsWith("Card_" + aid) && go.name.Length > 5 + aid.ToString().Length) return go.name;
		return null;
	}
}
