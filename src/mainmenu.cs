/*
 * Drives the main menu. Awake seeds default save keys on first launch and restores the saved mute
 * setting, LateUpdate handles the Back key and animates the background, and OnGUI draws unlabeled
 * buttons that load scenes, toggle sound or raise overlays. The exitGame and clearD flags, flipped
 * by exitGameF and clear, decide whether the quit or clear-data window is drawn, and both windows
 * share windowRect. isEarning shows a full-screen texture until CurrencyEarned clears it and adds
 * the received amount to tCoins. The sound object named Asound must exist in the scene, since
 * Awake and the button handlers look it up by name.
 */
using System;
using UnityEngine;

[Serializable]
public class mainmenu : MonoBehaviour
{
	/// <summary>
	/// Centred 400x200 window rect, sized from the screen when the component is created; GUI.Window
	/// writes back any drag, and both windows reuse it.
	/// </summary>
	private Rect windowRect = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 200, 400, 200);

	public bool buttonView;

	public GUISkin skin;

	public Texture bg2;

	/// <summary>
	/// Current background frame picked from bgs in LateUpdate and drawn over bg2.
	/// </summary>
	private Texture bg;

	public Texture2D[] bgs;

	public bool exitGame;

	public bool clearD;

	public GUIStyle raceStyle;

	public GUIStyle exitStyle;

	public GUIStyle exitStyle2;

	public GUIStyle moreStyle2;

	public GUIStyle rateStyle2;

	public bool isEarning;

	public int earnedPointsInt;

	public Texture server;

	public Texture server2;

	public GUIStyle muteTexture;

	public GUIStyle unmuteTexture;

	/// <summary>
	/// Style for the sound button, swapped between muteTexture and unmuteTexture to match the saved
	/// setting.
	/// </summary>
	private GUIStyle volTexture;

	public bool isMute;

	/// <summary>
	/// Saved sound flag: 1 means sound on, and any other value means muted.
	/// </summary>
	public int audioLis;

	private bool isQuiting;

	/// <summary>
	/// While false, Escape and the top-right exit button only play a click and never open the quit
	/// window.
	/// </summary>
	public bool exitAds;

	public virtual void Awake()
	{
		// Resets timeScale in case the previous scene left the game paused at 0.
		Time.timeScale = 1f;
		// car2 acts as the first-launch marker; when it is missing, the progress keys are seeded
		// with their defaults.
		if (!PlayerPrefs.HasKey("car2"))
		{
			PlayerPrefs.SetInt("car2", 0);
			PlayerPrefs.SetInt("car3", 0);
			PlayerPrefs.SetInt("car4", 0);
			PlayerPrefs.SetInt("car5", 0);
			PlayerPrefs.SetInt("lap4", 0);
			PlayerPrefs.SetInt("lap5", 0);
			PlayerPrefs.SetInt("lap6", 0);
			PlayerPrefs.SetInt("lap7", 0);
			PlayerPrefs.SetInt("lap8", 0);
			PlayerPrefs.SetInt("lap9", 0);
			PlayerPrefs.SetInt("lap10", 0);
			PlayerPrefs.SetInt("coins", 0);
			PlayerPrefs.SetInt("tCoins", 0);
			PlayerPrefs.SetInt("score", 0);
			PlayerPrefs.SetInt("hScore", 0);
			PlayerPrefs.SetString("tutorial", "show");
			PlayerPrefs.GetString("levelName", "notSet");
			PlayerPrefs.SetInt("audioLis", 1);
		}
		if (timeSinceStart.SinceTime < 10f && Application.platform == RuntimePlatform.Android)
		{
			AndroidJNI.AttachCurrentThread();
		}
		audioLis = PlayerPrefs.GetInt("audioLis");
		// Only 1 counts as unmuted: muting pauses the listener and silences the Asound source, and
		// unmuting sets the source back to 0.3.
		if (audioLis == 1)
		{
			volTexture = unmuteTexture;
			AudioListener.pause = false;
			isMute = false;
			GameObject.Find("Asound").GetComponent<AudioSource>().volume = 0.3f;
		}
		else
		{
			volTexture = muteTexture;
			AudioListener.pause = true;
			GameObject.Find("Asound").GetComponent<AudioSource>().volume = 0f;
			isMute = true;
		}
		Apsalar.SendEvent("Main Menu");
	}

	/// <summary>
	/// Receives the earned amount as decimal text, hides the earning overlay and adds the amount to
	/// the saved tCoins total; non-numeric text makes int.Parse throw after isEarning is already
	/// cleared but before tCoins changes.
	/// </summary>
	public virtual void CurrencyEarned(string message)
	{
		isEarning = false;
		earnedPointsInt = int.Parse(message);
		PlayerPrefs.SetInt("tCoins", PlayerPrefs.GetInt("tCoins") + earnedPointsInt);
	}

	public virtual void LateUpdate()
	{
		// Back/Escape toggles the quit window only when exitAds is set, but it plays the click
		// either way.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (exitAds)
			{
				exitGameF();
			}
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
		// bg cycles through bgs at 3 frames a second.
		float frame = Time.time * 3f;
		// Wraps the frame count into the array and needs bgs to be non-empty; e.g. Time.time 2.5
		// gives 7.5, which with 4 backgrounds wraps to 3.5, index 3.
		frame %= bgs.Length;
		bg = bgs[(int)frame];
	}

	/// <summary>
	/// Flips exitGame; while it is true, OnGUI draws the quit window and hides the top-right exit
	/// button.
	/// </summary>
	public virtual void exitGameF()
	{
		if (!exitGame)
		{
			exitGame = true;
		}
		else
		{
			exitGame = false;
		}
	}

	/// <summary>
	/// Flips clearD, which shows or hides the clear-data window.
	/// </summary>
	public virtual void clear()
	{
		if (!clearD)
		{
			clearD = true;
		}
		else
		{
			clearD = false;
		}
	}

	public virtual void OnGUI()
	{
		int width = Screen.width;
		int height = Screen.height;
		// Layout is in screen fractions: halfWidth is half the width, rowHeight a thirteenth of the
		// height, e.g. 1280x720 gives halfWidth=640, rowHeight=55.
		int halfWidth = Screen.width / 2;
		int halfHeight = Screen.height / 2;
		int rowHeight = height / 13;
		// bg2 is drawn first as a base, then the animated frame on top, both stretched to the full
		// screen.
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), bg2);
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), bg);
		// Buttons carry no label and their rects are screen fractions so they scale with
		// resolution; at 1280x720 this one spans x 5–645 and y 349–404 (360 - 55/5 = 349 with
		// integer division).
		if (GUI.Button(new Rect(5f, halfHeight - rowHeight / 5, halfWidth, rowHeight), string.Empty))
		{
			// LoadLevel takes effect at the end of the frame, so the click can still play on this
			// scene's Asound afterwards.
			Application.LoadLevel("player_select");
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
		// At 1280x720 this rect starts at x 853.3 and y 360 - 110 = 250, and is 320 wide and 110
		// tall.
		if (GUI.Button(new Rect(width / 1.5f, halfHeight - rowHeight - rowHeight, halfWidth / 2, rowHeight + rowHeight), string.Empty))
		{
			Application.LoadLevel("cradit");
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
		if (GUI.Button(new Rect(5f, halfHeight + rowHeight - rowHeight / 8, halfWidth, rowHeight / 1.3f), string.Empty))
		{
			Application.LoadLevel("achievements");
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
		// This button and the next both raise the earning overlay, which only CurrencyEarned
		// clears again.
		if (GUI.Button(new Rect(5f, halfHeight + rowHeight + rowHeight - rowHeight / 8, halfWidth, rowHeight / 1.5f), string.Empty))
		{
			isEarning = true;
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
		if (GUI.Button(new Rect(width / 6, height - rowHeight * 2.3f, halfWidth / 2, rowHeight * 2), string.Empty))
		{
			isEarning = true;
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
		if (GUI.Button(new Rect(width / 2 - halfWidth / 8, height - rowHeight - rowHeight / 2, halfWidth / 4, rowHeight), string.Empty))
		{
			Application.OpenURL("https://social.example/pages/racer-game");
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
		if (GUI.Button(new Rect(halfWidth + rowHeight / 2, height - rowHeight - rowHeight / 2, halfWidth / 5, rowHeight), string.Empty))
		{
			Application.LoadLevel("tutorial");
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
		if (GUI.Button(new Rect(halfWidth + rowHeight / 2 + halfWidth / 5, height - rowHeight - rowHeight / 2, halfWidth / 4, rowHeight), string.Empty))
		{
		}
		// Top-right exit button, 59 px square, hidden while the quit window is open.
		if (!exitGame && GUI.Button(new Rect(Screen.width - 65, 5f, 59f, 59f), string.Empty, exitStyle))
		{
			if (exitAds)
			{
				exitGameF();
			}
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
		if (clearD)
		{
			// clearW draws the window contents, and the returned rect keeps any drag the user
			// made.
			windowRect = GUI.Window(0, windowRect, this.clearW, "Clear Game.?");
		}
		// Sound toggle in the lower right, an eighth of the screen wide, with its top at about
		// 89.7% of the screen height (height / 1.115).
		if (GUI.Button(new Rect(Screen.width - Screen.width / 4, Screen.height / 1.115f, Screen.width / 8, Screen.height / 15), string.Empty, volTexture))
		{
			// Unmuting restores the listener, saves 1 and sets Asound back to 0.3; muting pauses
			// the listener and saves 0 but leaves the Asound volume unchanged.
			if (isMute)
			{
				isMute = false;
				volTexture = unmuteTexture;
				AudioListener.pause = false;
				PlayerPrefs.SetInt("audioLis", 1);
				GameObject.Find("Asound").GetComponent<AudioSource>().volume = 0.3f;
			}
			else
			{
				isMute = true;
				volTexture = muteTexture;
				AudioListener.pause = true;
				GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
				PlayerPrefs.SetInt("audioLis", 0);
			}
		}
		if (exitGame)
		{
			windowRect = GUI.Window(0, windowRect, this.dataWindow, "Quit Game.?");
		}
		// Drawn at the end of the pass so they cover the background and the menu buttons.
		if (isEarning)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), server);
		}
		if (isQuiting)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), server2);
		}
	}

	/// <summary>
	/// Quit window contents laid out inside windowRect: a corner button closes it through
	/// exitGameF, a rate button opens the store page, a quit button ends the app, and a more button
	/// raises the earning overlay.
	/// </summary>
	public virtual void dataWindow(int windowID)
	{
		if (GUI.Button(new Rect(windowRect.width - 45, 5f, 40f, 40f), string.Empty, exitStyle))
		{
			exitGameF();
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
		if (GUI.Button(new Rect(windowRect.width / 2 - 100, 40f, 200f, 60f), string.Empty, rateStyle2))
		{
			Application.OpenURL("market://details?id=com.zenmeno.redracer");
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
		// The Quit and More buttons sit side by side 90 px above the window's bottom, each 200 px
		// wide, together filling the 400 px width.
		if (GUI.Button(new Rect(windowRect.width / 2 - 200, windowRect.height - 90f, 200f, 60f), string.Empty, exitStyle2))
		{
			// Application.Quit has no effect in the editor, so this only ends a built player.
			Application.Quit();
		}
		if (GUI.Button(new Rect(windowRect.width / 2, windowRect.height - 90f, 200f, 60f), string.Empty, moreStyle2))
		{
			isEarning = true;
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
	}

	/// <summary>
	/// Clear-data window contents: the corner button closes the window through clear(), and the
	/// centre button wipes the saved data.
	/// </summary>
	public virtual void clearW(int windowID)
	{
		if (GUI.Button(new Rect(windowRect.width - 45, 5f, 40f, 40f), string.Empty, exitStyle))
		{
			clear();
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
		if (GUI.Button(new Rect(windowRect.width / 2 - 45, windowRect.height / 2 - 45, 90f, 90f), string.Empty, exitStyle))
		{
			// Deletes every PlayerPrefs key, car2 and audioLis included, so the next Awake of this
			// menu reseeds the defaults; the window stays open afterwards.
			PlayerPrefs.DeleteAll();
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
		}
	}
}
