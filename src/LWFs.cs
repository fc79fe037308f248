using System;
using UnityEngine;
using LWF;

/// <summary>
/// Generic loader: mMovieName must be set in the inspector before Start, because it forms the
/// Resources path.
/// </summary>
public class LWFs : LWFObject
{
  public string mMovieName;
  private Movie mMovie;
  
  // Use this for initialization
  void Start()
  {
    setLoader();
    Load("LWFs.lwfdata/"+mMovieName,"LWFs.lwfdata/");
  }
  
  /// <summary>
  /// Both loaders return null when the asset is missing, so a wrong name gives no data instead of
  /// throwing here.
  /// </summary>
  private void setLoader()
  {
	// Use Resources.Load() to load the data and textures.
	SetLoader((String name) => {
		TextAsset txt = Resources.Load(name) as TextAsset;
		if(txt == null) return null;
		byte[] bytes = txt.bytes;
		return bytes;
	},
	(String name) => {
		Texture2D obj = Resources.Load(name) as Texture2D;
		if(obj == null) return null;
		return obj;
	});
  }
}
