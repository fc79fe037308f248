using UnityEngine;

public class Bridge : MonoBehaviour  {
	public string mSceneName;
	// Use this for initialization
	void Start () {
		// Loads the named scene in the background as soon as this object starts; mSceneName must
		// be set and the scene included in the build.
		Application.LoadLevelAsync(mSceneName);
	}
}
