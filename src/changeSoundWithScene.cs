using UnityEngine;

/// <summary>
/// Mute toggle and clip player that other scripts reach through the object named "Asound".
/// </summary>
public class changeSoundWithScene : MonoBehaviour
{

    public GUISkin skin;
    
    public Texture muteTexture;
    public Texture unmuteTexture;
    
    Texture volTexture;
    
    public bool isMute = false;
    
    public int audioLis;
    
    public GameObject playerO;
    
    public AudioClip coinSound;
    public AudioClip swipeSound;
    public AudioClip jumpSound;
    public AudioClip starSound;
    public AudioClip crashSound;
    public AudioClip buttonSound;
    
    
    // Use this for initialization
   
    public virtual void  Awake()
    {
        // The saved "audioLis" decides, so a mute is kept across scenes; a missing key counts as
        // 1, the first-run default that mainmenu.Awake saves.
        audioLis = PlayerPrefs.GetInt("audioLis", 1);
        // Change volume
        if (audioLis == 1) {
            volTexture = unmuteTexture;
            AudioListener.pause = false;
            isMute = false;
            GetComponent<AudioSource>().volume = 1;
        } else {
            volTexture = muteTexture;
            AudioListener.pause = true;
            GetComponent<AudioSource>().volume = 0;
            isMute = true;
        }
    }
    
    
    // Mute sound scene
    public virtual void  OnGUI()
    {
        GUI.skin = skin;
        // The toggle is hidden in the menu scenes. These names must match the scene names exactly.
        if (Application.loadedLevelName != "level_select" && Application.loadedLevelName != "player_select" && Application.loadedLevelName != "achievements") {
            if (GUI.Button(new Rect(Screen.width - 90, 700, 80, 80), volTexture)) {
                if (isMute) {
                    isMute = false;
                    volTexture = unmuteTexture;
                    AudioListener.pause = false;
                    PlayerPrefs.SetInt("audioLis", 1);
                    // Unmuting sets the volume to 0.3, not the 1 set in Awake.
                    GetComponent<AudioSource>().volume = 0.3f;
                } else {
                    isMute = true;
                    volTexture = muteTexture;
                    AudioListener.pause = true;
                    PlayerPrefs.SetInt("audioLis", 0);
                }
            }
        }
    }
    
    
    // play sounds
    public virtual void  playSound(string sound)
    {
        // Playback follows the stored "audioLis" value, not isMute; a missing key counts as 1, as
        // in Awake. Unknown sound names do nothing. Every clip shares playerO's AudioSource, so a
        // new call cuts off the one already playing.
        if (PlayerPrefs.GetInt("audioLis", 1) == 1) {
            AudioSource playerAudio = playerO.GetComponent<AudioSource>();
            switch (sound) {
            case "jump":
                playerAudio.clip = jumpSound;
                playerAudio.Play();
                break;
            case "coin":
                playerAudio.clip = coinSound;
                playerAudio.Play();
                break;
            case "swipe":
                playerAudio.clip = swipeSound;
                playerAudio.Play();
                break;
            case "star":
                playerAudio.clip = starSound;
                playerAudio.Play();
                break;
            case "button":
                playerAudio.clip = buttonSound;
                playerAudio.Play();
                break;
            case "crash":
                playerAudio.clip = crashSound;
                playerAudio.Play();
                break;
            }
        }
    }
}
