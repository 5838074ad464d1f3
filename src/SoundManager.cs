/*
 * Keeps one persistent object holding the game's audio sources and plays them on request. Other
 * code reaches it through the static Instance property, which finds the scene object on first use
 * and caches it. Every Play method is gated by the static soundsAllowed switch and by a user flag
 * loaded from player preferences in Awake: music checks musicOn and effects check soundOn. Each
 * Play method does nothing when its source is unassigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour {

    [SerializeField]
    public AudioSource gameplayMusic,
    buttonClick, locked, inAppBought, itemUnlocked, pageTurning, itemPlaced,
    wrongButton, takePicture, calculating,
    calculateWin;

    /// <summary>
    /// The flags use 1 for on; any other value counts as off, since every check compares against 1
    /// exactly.
    /// </summary>
    public static int musicOn = 1, soundOn = 1;

    public static bool soundsAllowed = true;

    private static SoundManager instance;

    /// <summary>
    /// Looked up once with FindObjectOfType and then cached; it returns null if no SoundManager
    /// exists in the loaded scenes and none has been cached yet.
    /// </summary>
    public static SoundManager Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            }
            return instance;
        }
    }

    private void Awake () {
        // Keeps this object alive across scene loads, so the music and the cached instance survive
        // level changes.
        DontDestroyOnLoad (gameObject);
        gameObject.name = GetType().ToString();
        // On first run the key is missing, so the default of 1 is written and saved; later runs
        // read the stored value into both flags.
        if (PlayerPrefs.HasKey ("MusicOn")) {            
            musicOn = PlayerPrefs.GetInt ("MusicOn");
            soundOn = PlayerPrefs.GetInt ("MusicOn");
        } else {
            PlayerPrefs.SetInt ("MusicOn", musicOn);
            PlayerPrefs.Save ();
        }
        // Stops the device screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// Volume drops by time on each frame, not over time seconds; for example, with time 0.1 a
    /// volume of 1 reaches 0 after ten frames. The source is then stopped and its volume restored,
    /// so a later Play starts at the original level.
    /// </summary>
    public IEnumerator FadeOut (AudioSource sound, float time) {

        float originalVolume = sound.volume;
        while (sound.volume != 0f) {
            sound.volume = Mathf.MoveTowards (sound.volume, 0f, time);
            yield return null;
        }

        sound.Stop ();
        sound.volume = originalVolume;
    }

    public void Play_GameplayMusic () {
        // The isPlaying check keeps repeated calls from restarting the track.
        if (gameplayMusic != null && SoundManager.musicOn == 1 && !gameplayMusic.isPlaying && soundsAllowed) {
            gameplayMusic.Play ();
        }
    }

    public void Play_ButtonClick () {
        if (buttonClick != null && SoundManager.soundOn == 1 && soundsAllowed) {
            buttonClick.Play ();
        }
    }

    public void Play_InAppBought () {
        if (inAppBought != null && SoundManager.soundOn == 1 && soundsAllowed) {
            inAppBought.Play ();
        }
    }

    public void Play_Locked () {
        if (locked != null && SoundManager.soundOn == 1 && soundsAllowed) {
            locked.Play ();
        }
    }

    public void Play_ItemUnlocked () {
        if (itemUnlocked != null && SoundManager.soundOn == 1 && soundsAllowed) {
            itemUnlocked.Play ();
        }
    }

    public void Play_PageTurning () {
        if (pageTurning != null && SoundManager.soundOn == 1 && soundsAllowed) {
            pageTurning.Play ();
        }
    }

    public void Play_ItemPlaced () {
        if (itemPlaced != null && SoundManager.soundOn == 1 && soundsAllowed) {
            itemPlaced.Play ();
        }
    }

    public void Play_WrongButton () {
        if (wrongButton != null && SoundManager.soundOn == 1 && soundsAllowed) {
            wrongButton.Play ();
        }
    }

    public void Play_TakePicture () {
        if (takePicture != null && SoundManager.soundOn == 1 && soundsAllowed) {
            takePicture.Play ();
        }
    }

    public void Play_Calculating () {
        if (calculating != null && SoundManager.soundOn == 1 && soundsAllowed) {
            calculating.Play ();
        }
    }

    public void Play_CalculateWin () {
        if (calculateWin != null && SoundManager.soundOn == 1 && soundsAllowed) {
            calculateWin.Play ();
        }
    }

    public void Stop_Calculating () {
        // Stopping checks only the user flag, not soundsAllowed, so sounds can still be stopped
        // after soundsAllowed is cleared.
        if (calculating != null && SoundManager.soundOn == 1) {
            calculating.Stop ();
        }
    }

    public void Stop_GameplayMusic () {
        if (gameplayMusic != null && SoundManager.musicOn == 1) {
            gameplayMusic.Stop ();
        }
    }
}
