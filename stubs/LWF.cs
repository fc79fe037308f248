// Stand-in for LWF (the Flash-animation renderer): keeps the movies it loads and plays and the
// handlers it is given; nothing is drawn, so no movie reaches an event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LWF
{
	public class Movie { }
	public class Button { }
}

[StandIn]
public class LWFObject : MonoBehaviour
{
	string mPath;
	readonly HashSet<string> mPlaying = new HashSet<string>();
	readonly Dictionary<string, Delegate> mHandlers = new Dictionary<string, Delegate>();

	public void SetLoader(Func<string, byte[]> lwfDataLoader, Func<string, Texture2D> textureLoader) { }

	public bool Load(string path, string texturePrefix) { mPath = path; return true; }

	public void PlayMovie(string instanceName, bool immortal) { mPlaying.Add(instanceName); }
	public void StopMovie(string instanceName, bool immortal) { mPlaying.Remove(instanceName); }

	public void AddEventHandler(string eventName, Action<LWF.Movie, LWF.Button> handler) { mHandlers[eventName] = handler; }
	public void AddMovieEventHandler(string instanceName, Action<LWF.Movie> enterFrame) { mHandlers[instanceName] = enterFrame; }

	/// <summary>
	/// Keeps only enterFrame; LWF registers every handler passed.
	/// </summary>
	public void AddMovieEventHandler(string instanceName, Action<LWF.Movie> load, Action<LWF.Movie> postLoad, Action<LWF.Movie> unload, Action<LWF.Movie> enterFrame)
	{
		mHandlers[instanceName] = enterFrame;
	}

	/// <summary>
	/// Keeps only press; LWF registers every handler passed.
	/// </summary>
	public void AddButtonEventHandler(string instanceName, Action<LWF.Button> load, Action<LWF.Button> unload, Action<LWF.Button> enterFrame,
		Action<LWF.Button> release, Action<LWF.Button> rollOver, Action<LWF.Button> press)
	{
		mHandlers[instanceName] = press;
	}
}
