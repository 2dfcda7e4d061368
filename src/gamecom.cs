/*
 * Ends a race as a win when one of the player cars named Car through Car5 collides with this
 * object. OnCollisionEnter sets complete, unlocks the next level in PlayerPrefs and freezes time.
 * Update keeps running at a time scale of 0 and, while complete is set, flags player_car.finish
 * and enables the end camera every frame. OnGUI then offers the Next Level, Restart and Main Menu
 * buttons. Start must run first, because it looks up the unlock notice, the "gamecom" object and
 * the end camera that the other methods switch on and off.
 */
using UnityEngine;

public class gamecom : MonoBehaviour
{

    public bool complete = false;
    
    public string gotoLavel;
    
    public GameObject camra2;
    
    public GUISkin dstyle;
    
    /// <summary>
    /// Hold the saved "levelNStatus" strings as read in Start. A missing key reads as an empty
    /// string.
    /// </summary>
    public string level2;
    public string level3;
    public string level4;
    public string level5;
    public GameObject unlockT;
    
    
    public GameObject ag;
    
    // Use this for initialization
    public virtual void  Start()
    {
        // GameObject.Find returns null for a missing name, so the scene needs objects named
        // "unlock_t", "gamecom" and "endcam", or these lines throw.
        unlockT = GameObject.Find("unlock_t");
        unlockT.active = false;
        ag = GameObject.Find("gamecom");
        ag.active = true;
        
        
        
        camra2 = GameObject.Find("endcam");
        camra2.active = false;
        level2 = PlayerPrefs.GetString("level2Status");
        level3 = PlayerPrefs.GetString("level3Status");
        level4 = PlayerPrefs.GetString("level4Status");
        level5 = PlayerPrefs.GetString("level5Status");
    }
    
    // Update is called once per frame
    public virtual void  Update()
    {
        
        // Runs every frame after the win, so finish and the end camera are reapplied until the
        // scene changes.
        if (complete) {
            loadmain();
            camra2.active = true;
        }
        
        
    }
    public virtual void  loadmain()
    {
    
        // The race is over: player_car banks its coins and score.
        player_car.finish = true;
    
    
    }
    
    
    
    
    // On Collision Game Complete
    public virtual void  OnCollisionEnter(Collision com)
    {
        
        // All five player car names go through the same steps. The unlock comes before the freeze,
        // and both happen within the collision call.
        if (com.gameObject.name == "Car") {
            complete = true;
            unlockLevel();
            
            
            Time.timeScale = 0;
        }
        if (com.gameObject.name == "Car2") {
            complete = true;
            unlockLevel();
            
            
            Time.timeScale = 0;
        }
        if (com.gameObject.name == "Car3") {
            complete = true;
            unlockLevel();
            
            
            Time.timeScale = 0;
        }
        if (com.gameObject.name == "Car4") {
            complete = true;
            unlockLevel();
            
            
            Time.timeScale = 0;
        }
        if (com.gameObject.name == "Car5") {
            complete = true;
            unlockLevel();
            
            
            Time.timeScale = 0;
        }
        
        
        // A hit from the AI car only deactivates the object named "gamecom" and does not set
        // complete.
        if (com.gameObject.name == "AI Waypoint-Based Car")
        ag.active = false;
        
    }
   
    /// <summary>
    /// Maps each level to the status key of the following one, so "level_2" unlocks "level3Status".
    /// On "level_5" or any other scene name nothing is unlocked, and the unlock notice stays
    /// hidden.
    /// </summary>
    public virtual void  unlockLevel()
    {
        /* unlock New Levels*/
    
        if (Application.loadedLevelName == "level_1") {
        
            PlayerPrefs.SetString("level2Status","unlocked");
            unlockT.active = true;
        }
        if (Application.loadedLevelName == "level_2") {
        
            PlayerPrefs.SetString("level3Status","unlocked");
            unlockT.active = true;
        }
        if (Application.loadedLevelName == "level_3") {
        
            PlayerPrefs.SetString("level4Status","unlocked");
            unlockT.active = true;
        }
        if (Application.loadedLevelName == "level_4") {
        
            PlayerPrefs.SetString("level5Status","unlocked");
            unlockT.active = true;
        }
    
    }
   
   
    public virtual void  OnGUI()
    {
        
        
        GUI.skin = dstyle;
        
        if (complete) {
        
        
        
        
        
        
            // The font size is written into the shared skin asset, so every later use of that skin
            // in the session sees size 20.
            GUI.skin.button.fontSize = 20;
            if (GUI.Button(new Rect(Screen.width / 2 - 10, 200, 200, 50), "Next Level")) {
                // level_select does not reset the frozen time scale itself.
                Time.timeScale = 1;
                Application.LoadLevel("level_select");
            }
            // Reloads the current scene by build index.
            if (GUI.Button(new Rect(Screen.width / 2 - 10, 260, 200, 50), "Restart"))
                Application.LoadLevel(Application.loadedLevel);
            if (GUI.Button(new Rect(Screen.width / 2 - 10, 320, 200, 50), "Main Menu"))
                Application.LoadLevel(0);
        }
    }
}
