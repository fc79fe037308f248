/*
 * Loads the Ready LWF animation and plays its Slash_Ready movie on request. ReadyGo has no effect
 * until the "eventName" event has fired at least once, because that event is the only place mMovie
 * is set. The other handlers only stop the movie or log.
 */
using System;
using UnityEngine;
using LWF;

public class LWF_Ready : LWFObject
{
	private Movie mMovie;
  
  // Use this for initialization
  void Start()
  {
    setLoader();
    Load("LWFs.lwfdata/Ready","LWFs.lwfdata/");
	AddEventHandler("eventName", (movie, button) =>
    {
      Debug.Log("[EVENT] eventName" + movie);
		mMovie = movie;
    });

    // Stops the movie when this handler fires, so it stays still until ReadyGo starts it.
    AddMovieEventHandler("Slash_Ready", (movie) =>
    {
        Debug.Log("instanceName has been loaded");
        StopMovie("Slash_Ready", false);
    });
	AddMovieEventHandler("Slash_Ready", null, null, 
    (movie) =>
    {
    }, 
    (movie) =>
    {
    });
	// Only the last handler slot is set, and it only logs.
	AddButtonEventHandler("Slash_Button",
    null,
	null,
    null,
    null,
	null,
    (button) =>
    {
        Debug.Log("instanceName has been pressed");
    });
  }
  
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

  public void ReadyGo() {
  	// mMovie is null until "eventName" fires, so an earlier call is silently ignored.
  	if(mMovie != null) {
		PlayMovie("Slash_Ready", true);
  	
	}
  }
}
