// Stand-in for NGUI 2.x Localization: the language texts are `key = value` lines in Resources
// (English.txt); Get answers from the current language, the key itself when it is missing.
using System.Collections.Generic;
using UnityEngine;

[StandIn]
public class Localization : MonoBehaviour
{
	static Localization mInst;

	public static Localization instance
	{
		get
		{
			if (mInst == null)
			{
				GameObject go = new GameObject("_Localization");
				DontDestroyOnLoad(go);
				mInst = go.AddComponent<Localization>();
			}
			return mInst;
		}
	}

	public TextAsset[] languages = { Resources.Load("English") as TextAsset };

	string mLanguage;
	readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			foreach (TextAsset asset in languages)
			{
				if (asset == null || asset.name != value) continue;
				mDictionary.Clear();
				foreach (string line in asset.text.Split('\n'))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
				}
				mLanguage = value;
			}
		}
	}

	void Awake() { currentLanguage = "English"; }

	public string Get(string key)
	{
		string value;
		return mDictionary.TryGetValue(key, out value) ? value : key;
	}
}
