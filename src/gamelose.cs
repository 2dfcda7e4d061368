/*
 * Ends a race as a loss when a player car named Car through Car5 collides with this object. The
 * collision freezes time, and the next Update loads "player_select".
 */
using UnityEngine;

public class gamelose : MonoBehaviour
{
    public bool complete = false;

    // Use this for initialization
    public virtual void  Start()
    {
    }
    
    // Update is called once per frame
    public virtual void  Update()
    {
        // Update still runs at a time scale of 0, so the scene change happens on the frame after
        // the hit. The frozen scale carries into the loaded scene.
        if (complete)
            Application.LoadLevel("player_select");
    }
    
    
    // On Collision Game Complete
    public virtual void  OnCollisionEnter(Collision com)
    {
    
    
    
        if (com.gameObject.name == "Car") {
        
            complete = true;
            Time.timeScale = 0;
            
            
            
        }
        if (com.gameObject.name == "Car2") {
            complete = true;
            Time.timeScale = 0;
        }
        if (com.gameObject.name == "Car3") {
            complete = true;
            Time.timeScale = 0;
        }
        if (com.gameObject.name == "Car4") {
            complete = true;
            Time.timeScale = 0;
        }
        if (com.gameObject.name == "Car5") {
            complete = true;
            Time.timeScale = 0;
        }
    }
}
