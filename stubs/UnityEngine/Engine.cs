// Stand-in for the Unity 4 engine (UnityEngine): time, scenes, input, immediate GUI, the console,
// PlayerPrefs, Resources, device info, WWW, the yield instructions and the built-in components.
// Plain stand-in: no drawing, physics or sound; components keep the state that is set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		internal static void Advance(float frame) { deltaTime = frame * timeScale; time += deltaTime; }
		internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1f; }
	}

	public static class Application
	{
		// The data folder: $GAME_DATA_PATH, else ~/.local/share/slash.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "slash");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static AsyncOperation LoadLevelAsync(string name) { return PlayerLoop.QueueLoad(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return PlayerLoop.QueueLoad(name, true); }
		public static void Quit() { PlayerLoop.RequestQuit(); }
	}

	public enum KeyCode { None, Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, X, Z }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return PlayerLoop.KeyDown(key); }
		public static bool GetKeyUp(KeyCode key) { return PlayerLoop.KeyUp(key); }
		/// <summary>
		/// There is no mouse here: the button queries always give false and mousePosition is zero,
		/// where Unity reports the real mouse.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
	}

	public static class GUI
	{
		// True in the frame where the host clicks the button with this label.
		public static bool Button(Rect position, string text) { return PlayerLoop.Clicked(text); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 here; Unity gives the current screen or window size.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
		/// <summary>
		/// Does nothing here; in the Unity editor it pauses play.
		/// </summary>
		public static void Break() { }
	}

	// Kept in prefs.json under the data folder.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> sValues;
		static string sFile;

		static Dictionary<string, string> Values
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "prefs.json");
				if (sValues == null || sFile != file)
				{
					sFile = file;
					sValues = File.Exists(file) ? LitJson.JsonMapper.ToObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				}
				return sValues;
			}
		}

		internal static void Reload() { sValues = null; }

		static void Set(string key, string value)
		{
			Values[key] = value;
			// Each set rewrites the file at once, where Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			File.WriteAllText(sFile, LitJson.JsonMapper.ToJson(sValues));
		}

		public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : string.Empty; }
		/// <summary>
		/// Ints are kept as strings, so GetInt also reads a numeric value set with SetString; Unity
		/// keeps the types apart and gives 0 there.
		/// </summary>
		public static int GetInt(string key) { int v; return int.TryParse(GetString(key), out v) ? v : 0; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

		internal static void Clear() { sLoaded.Clear(); }

		// A TextAsset from the Resources folder beside the game (null when absent); a prefab or
		// texture the repo does not hold is a blank placeholder.
		public static Object Load(string path)
		{
			Object found;
			if (sLoaded.TryGetValue(path, out found)) return found;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
				.FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(dir, f), null).Replace('\\', '/') == path) : null;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (file != null) found = new TextAsset(File.ReadAllBytes(file)) { name = name };
			else if (path.StartsWith("Prefab/")) found = PlayerLoop.Prefab(name);
			else if (path.StartsWith("Dummy/image/")) found = new Texture2D { name = name };
			sLoaded[path] = found;
			return found;
		}
	}

	public static class SystemInfo
	{
		static string sId;

		// Stable for the machine: a digest of its machine id.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (sId == null)
				{
					string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
					sId = BitConverter.ToString(SHA1.HashData(Encoding.ASCII.GetBytes(seed))).Replace("-", "").ToLowerInvariant();
				}
				return sId;
			}
		}
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		/// <summary>
		/// Gives the machine's name here; Unity gives the hardware model.
		/// </summary>
		public static string deviceModel { get { return Environment.MachineName; } }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool isDone;
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly Func<bool> mDone;
		internal Coroutine(Func<bool> done) { mDone = done; }
		internal bool isDone { get { return mDone(); } }
	}

	// A real HTTP POST (HttpClient, which honours http_proxy).
	public sealed class WWW
	{
		static readonly HttpClient sClient = new HttpClient();
		readonly System.Threading.Tasks.Task<HttpResponseMessage> mTask;
		string mText, mError;

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
			request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
			foreach (DictionaryEntry h in headers) request.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
			mTask = sClient.SendAsync(request);
		}

		internal bool isDone { get { return mTask.IsCompleted; } }

		void Finish()
		{
			if (mText != null || mError != null) return;
			try
			{
				HttpResponseMessage response = mTask.Result;
				mText = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode) mError = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { mError = e.GetBaseException().Message; mText = string.Empty; }
		}

		public string text { get { Finish(); return mText; } }
		public string error { get { Finish(); return mError; } }
	}

	public class TextAsset : Object
	{
		readonly byte[] mBytes;
		internal TextAsset(byte[] bytes) { mBytes = bytes; }
		public byte[] bytes { get { return mBytes; } }
		public string text { get { return Encoding.UTF8.GetString(mBytes); } }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		public Color GetColor(string name) { Color c; return mColors.TryGetValue(name, out c) ? c : Color.white; }
		public void SetColor(string name, Color color) { mColors[name] = color; }
		public void SetTexture(string name, Texture2D texture) { }
	}

	public class Renderer : Component
	{
		Material mMaterial;
		public bool enabled { get; set; } = true;
		public Material material { get { return mMaterial ?? (mMaterial = new Material()); } }
		/// <summary>
		/// Same object as material here; in Unity, material gives this renderer its own copy and
		/// sharedMaterial is the asset other renderers also use.
		/// </summary>
		public Material sharedMaterial { get { return material; } }
	}

	public class Collider : Component { }

	public class ParticleSystem : Component
	{
		public float startLifetime { get; set; }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }
		public float orthographicSize { get; set; } = 1f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		/// <summary>
		/// Returns the point unchanged; Unity projects it through the camera into pixel
		/// coordinates.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public sealed class AnimationState
	{
		public float speed { get; set; } = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
		string mPlaying;
		public AnimationState this[string name] { get { AnimationState s; if (!mStates.TryGetValue(name, out s)) mStates[name] = s = new AnimationState(); return s; } }
		/// <summary>
		/// Does nothing and reports success; Unity starts the default clip and returns false when
		/// there is none.
		/// </summary>
		public bool Play() { return true; }
		public bool Play(string animation) { mPlaying = animation; return true; }
		public void Stop(string name) { if (mPlaying == name) mPlaying = null; }
		// No clip has any length here, so nothing stays playing.
		public bool IsPlaying(string name) { return false; }
	}

	public class AudioSource : Behaviour
	{
		bool mPlaying;
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public void Play() { mPlaying = true; }
		public void Stop() { mPlaying = false; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
