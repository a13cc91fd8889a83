/*
 * Drives the pause screen's buttons: it keeps the sound icon in step with the global sound setting
 * and, for leaving or replaying, clears the pause and popup state before loading the MainMenu
 * scene with a redirect code.
 */
using UnityEngine;

public class GamePause : MonoBehaviour {

    public UISprite soundSprite;


    void Start()
    {

        if (!GameConstants.soundsEnabled)
        {
            soundSprite.spriteName = "Sound_Off_L";
        }
        else
            soundSprite.spriteName = "Sound_On_L";
    }


    public void Sound()
    {
        // The toggle runs first, so the sprite chosen below shows the new setting, and the crowd
        // sound plays only when sound has just been turned on.
        SoundManager.ToggleSound();

        if (!GameConstants.soundsEnabled)
        {
            soundSprite.spriteName = "Sound_Off_L";
        }
        else
        {
            SoundManager.PlayCrowd();
            soundSprite.spriteName = "Sound_On_L";
        }

    }

    public void LevelSelections()
    {
        Time.timeScale = .9f;
        BigMatchBatsman.popUpOn = false;
        GameConstants.isPaused = false;
        FlurryHelper.logEvent("Big Matches Pause - Select Level", false);
        MainMenuManager.isRedirect = 6;// go to Big matches screen
        Application.LoadLevel("MainMenu");
    }

    public void Replay()
    {
        Time.timeScale = .9f;
        BigMatchBatsman.popUpOn = false;
        GameConstants.isPaused = false;
        FlurryHelper.logEvent("Big Matches Pause - Replay", false);
        MainMenuManager.isRedirect = 8;// go back and play big match level
        Application.LoadLevel("MainMenu");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
