// level select button
using UnityEngine;
[System.Serializable]
public class LevelButton9 : MonoBehaviour {
	
	public GUITexture wback;	// black little button
	public AudioClip click;
	
	public virtual void Start (){}
	
	public virtual void Update (){}
	
	//////// if mouse cursor is on any object...
	
	public virtual void OnMouseUp () {
		// Loading waits for a release over this collider; the click sound already started on
		// press.
		Application.LoadLevel("level_9");
	}
	public virtual void OnMouseDown(){
		GetComponent<AudioSource>().PlayOneShot(click);
	}
}
