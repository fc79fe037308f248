/*
 * Pause-menu handlers. lobby and ready both show loading, load the Lobby scene asynchronously and
 * restart the BGM at full volume; ready also sets IsGameToReady. All three paths end in close,
 * which restores the time scale to 1 and hides the menu.
 */
using UnityEngine;

public class IngameOption : MonoBehaviour {

    private void resume()
    {
        close();
    }
	
	private void lobby()
    {
		GlobalManager.instance.SetLoading(true, false);
		Application.LoadLevelAsync("Lobby");
		GlobalManager.instance.mBGM.PlayBGM();
		GlobalManager.instance.mBGM.SetVolume(1.0f);
        close();
    }
	
	private void ready()
    {
		GlobalManager.instance.SetLoading(true, false);
		GlobalManager.instance.IsGameToReady = true;
		Application.LoadLevelAsync("Lobby");
		GlobalManager.instance.mBGM.PlayBGM();
		GlobalManager.instance.mBGM.SetVolume(1.0f);
        close();
    }

    private void close()
    {
        Time.timeScale    = 1;
        gameObject.SetActive(false);
    }
}
