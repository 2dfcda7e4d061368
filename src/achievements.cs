// achievement control shown ingame
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Slot N uses PlayerPrefs key achN, stored as the text "true" or "false", and the same index in
/// achStatus, achName and achBool.
/// </summary>
[System.Serializable]
public class achievements : MonoBehaviour {

	////////// notification preferences //////////

	public bool debug;	// show pop up at start
	public bool show;	// detect awards unlock
	public bool sound;	// sound notification
	public GUISkin skin;	// render text in pop up
	public GUIStyle noty;	// render text in pop up
	public int notyNum;	// which notification will be popped up

	////////// define achievement properties //////////

	// define array arrangement
	private string[] achID = new string[20];	// get achievement ID
	public string[] achStatus = new string[20];	// get achievement status
	public string[] achName = new string[20];	// get achievement text
	public bool[] achBool = new bool[20];	// true for gained achievement
	public int PendingCount;	// number of array

	// uncheck this after achievement player prefs are created (for UPDATE only)
	public bool renew;

	public virtual void Start (){

		applyID(); // set achievement IDs

		// restore achievements if update
		if(renew){
			// The reset runs after a one-second wait, and sendAch ignores every unlock while renew
			// stays set.
			StartCoroutine(createAch());
		}

		// notification check
		show = false;

		// if PlayerPrefs is empty while opening, create one!
		if(!PlayerPrefs.HasKey("ach0"))
		StartCoroutine(createAch());
		else getAch();

		// reward after visit credits
		if(Application.loadedLevelName == "cradit" && PlayerPrefs.GetString("ach18") == "false")
		sendAch(18);

	}

	public virtual void applyID (){

		// same order as the achievement list
		achID[0] =  "h24";
		achID[1] =  "hT3";
		achID[2] =  "hTf";
		achID[3] =  "hlo";
		achID[4] =  "hlk";
		achID[5] =  "hle";
		achID[6] =  "hlC";
		achID[7] =  "hlD";
		achID[8] =  "hlG";
		achID[9] =  "hl4";
		achID[10] =  "hV3";
		achID[11] =  "hVt";
		achID[12] =  "hVR";
		achID[13] =  "hVf";
		achID[14] =  "hVN";
		achID[15] =  "hVi";
		achID[16] =  "hVg";
		achID[17] =  "hV8";
		achID[18] =  "hVd";
		achID[19] =  "hVS";
	}

	// get achievement from player prefs
	public virtual void getAch (){
		// Values are parsed only once ach19 exists: createAch writes keys in order, and an unset
		// key reads as empty text, which bool.Parse rejects.
		for(var num = 0; num <= 19; num++){
			achStatus[num] = PlayerPrefs.GetString("ach"+num);
			// convert to bool if apply
			if(PlayerPrefs.HasKey("ach19"))
			achBool[num] = bool.Parse(achStatus[num]);
		}
	}

	// player pref manages
	public virtual void LateUpdate (){

		// jumps rewards
		if(PlayerPrefs.GetString("ach4") == "false" &&
		PlayerPrefs.GetInt("jumpCount") >= 50) sendAch(4);

		if(PlayerPrefs.GetString("ach5") == "false" &&
		PlayerPrefs.GetInt("jumpCount") >= 500) sendAch(5);

		if(PlayerPrefs.GetString("ach6") == "false" &&
		PlayerPrefs.GetInt("jumpCount") >= 499) sendAch(6);

		if(PlayerPrefs.GetString("ach7") == "false" &&
		PlayerPrefs.GetInt("jumpCount") >= 1000) sendAch(7);

		// collection rewards (all the cars)
		if(PlayerPrefs.GetString("ach10") == "false" &&
		PlayerPrefs.GetInt("car2") == 1 &&
		PlayerPrefs.GetInt("car3") == 1 &&
		PlayerPrefs.GetInt("car4") == 1 &&
		PlayerPrefs.GetInt("car5") == 1) sendAch(10);

		// collect 100 coins while jumping
		if(PlayerPrefs.GetString("ach11") == "false" &&
		PlayerPrefs.GetInt("tCoins") >= 100) sendAch(11);

		// collect 500 coins while jumping
		if(PlayerPrefs.GetString("ach13") == "false" &&
		PlayerPrefs.GetInt("tCoins") >= 500) sendAch(13);

		// obtain 500 coins for upgrade
		if(PlayerPrefs.GetString("ach14") == "false" &&
		PlayerPrefs.GetInt("tCoins") >= 500) sendAch(14);

		// obtain 10000 score
		if(PlayerPrefs.GetString("ach15") == "false" &&
		PlayerPrefs.GetInt("hScore") >= 10000) sendAch(15);

		// obtain 25000 score
		if(PlayerPrefs.GetString("ach16") == "false" &&
		PlayerPrefs.GetInt("hScore") >= 25000) sendAch(16);

		// reward after visit credits
		if(PlayerPrefs.GetString("ach18") == "false" &&
		PlayerPrefs.GetString("openCredit") == "true")
		sendAch(18);

		// play the game for 500 times!
		if(PlayerPrefs.GetString("ach19") == "false" &&
		PlayerPrefs.GetInt("gamePlay") >= 500)
		sendAch(19);

	}

	// create new player pref config
	public  IEnumerator createAch() {

		// must delay to avoid deletion (for what i don't know!)
		yield return new WaitForSeconds(1);

		// reset all achievements
		for(var num = 0; num <= 19; num++){
			PlayerPrefs.SetString("ach"+num,"false");
			getAch();
		}
	}

	// send achievement unlock pop up
	public virtual void sendAch (int num){
		// This guards against repeats, since LateUpdate asks every frame. A missing key reads as
		// empty, not "false", so nothing unlocks before createAch writes it.
		if(!renew && PlayerPrefs.GetString("ach" + num) == "false"){
			PlayerPrefs.SetString("ach" + num,"true"); // unlock achievement
			getAch(); // sync
			notyNum = num; // notify num
			show = true; // check notification
			GetComponent<AudioSource>().Play(); // play sound
		}
	}

	// show pop up
	public virtual void OnGUI (){

		GUI.skin = skin; // get GUI
		if(debug) {
			show = true;
			// Debug keeps the pop-up up and the game paused, because removePop is never started.
			Time.timeScale = 0; // lock the game
		}

		// if there is a notice...
		if(show){

			// The box is two thirds of the screen wide and centred: on a 1200-pixel screen it is
			// 800 wide, starting at x 200.
			noty.normal.textColor = Color.white; // text color

			// pop up line
			GUI.Box (new Rect (Screen.width / 2 - Screen.width / 1.5f / 2 , 10, Screen.width /1.5f , 70),
			achName[notyNum],noty);

			// close notifications
			if(!debug) StartCoroutine(removePop());
		}
	}

	// remove pop up
	public IEnumerator removePop() {
		// A new wait starts on every GUI event while shown; the first to finish hides the pop-up
		// about three seconds after it appeared.
		yield return new WaitForSeconds(3);
		show = false;
	}

}
