/*
 * Plays the slash-effect LWF animation on request and notifies a registered object when it ends.
 * The movie is stopped when its handler fires, so it waits for GoMovie. At the end event, the
 * method name stored by SetCallback is sent to the stored object.
 */
using System;
using UnityEngine;
using LWF;

public class LWF_Slash : LWFObject
{
	private string mMovieName="slashEffect";
  	private Movie mMovie;
	private GameObject mGameObject;
	private string mMethod;
  
  // Use this for initialization
  void Start()
  {
    setLoader();
    Load("LWFs.lwfdata/slashEffect","LWFs.lwfdata/");
	// Also stores the movie. Without a registered object the end event does nothing.
	AddEventHandler("animationend", (movie, button) =>
		 			{
		mMovie = movie;
		
		if(mGameObject != null)
		{
			mGameObject.SendMessage(mMethod);	
		}

	}
	);

    AddMovieEventHandler(mMovieName, (movie) =>
    {
        StopMovie(mMovieName, false);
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

  public void GoMovie() {
  	PlayMovie(mMovieName, true);
  }

  /// <summary>
  /// Must be called before the animation ends for that run to send the message.
  /// </summary>
  public void SetCallback(GameObject obj, string method) {
  	mGameObject = obj;
	mMethod = method;
  }
}
