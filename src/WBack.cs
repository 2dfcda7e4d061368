// back to main menu button
using UnityEngine;
[System.Serializable]
public class WBack : MonoBehaviour {
	
	public GUITexture wback;	// black little button
	public Texture2D[] wback_tex;
	public AudioClip click;
	
	public virtual void Start (){}
	
	public virtual void Update (){}
	
	//////// if mouse cursor is on any object...
	
	public virtual void OnMouseUp () {
		// Texture 0 is the released look and texture 1 the pressed look, so wback_tex needs both
		// entries.
		wback.texture = wback_tex[0];
		Application.LoadLevel("mainmenu");
	}
	public virtual void OnMouseDown(){
		GetComponent<AudioSource>().PlayOneShot(click);	// sound fx
		wback.texture = wback_tex[1];	// switch gui texture
	}
}
