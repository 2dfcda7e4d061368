/*
 * Level picker: each frame, Update reads the stored statuses of levels 2 to 5 from PlayerPrefs,
 * stores "locked" for missing ones and picks each button texture; OnGUI draws the buttons and
 * loads a level only when its status is "unlocked".
 */
using UnityEngine;

public class level_select : MonoBehaviour 
{
	public Texture level1;
	
	public Texture level_2U;
	public Texture level_3U;
	public Texture level_4U;
	public Texture level_5U;
	public Texture level_2L;
	public Texture level_3L;
	public Texture level_4L;
	public Texture level_5L;
	string level_2;
	string level_3;
	string level_4;
	string level_5;
	Texture level2;
	Texture level3;
	Texture level4;
	Texture level5;
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("mainmenu");

		level_2 = PlayerPrefs.GetString("level2Status");
		level_3 = PlayerPrefs.GetString("level3Status");
		level_4 = PlayerPrefs.GetString("level4Status");
		level_5 = PlayerPrefs.GetString("level5Status");

		// A missing key reads back as empty; the field stays empty until the next frame reads the
		// stored "locked".
		if (level_2 == string.Empty)
			PlayerPrefs.SetString("level2Status","locked");
		if (level_3 == string.Empty)
			PlayerPrefs.SetString("level3Status","locked");
		if (level_4 == string.Empty)
			PlayerPrefs.SetString("level4Status","locked");
		if (level_5 == string.Empty)
			PlayerPrefs.SetString("level5Status","locked");

		// Only the exact string "locked" picks the locked texture; any other value, empty
		// included, picks the unlocked one.
		if (level_2 == "locked")
			level2 = level_2L;
		else
			level2 = level_2U;
		if (level_3 == "locked")
			level3 = level_3L;
		else
			level3 = level_3U;
		if (level_4 == "locked")
			level4 = level_4L;
		else
			level4 = level_4U;
		if (level_5 == "locked")
			level5 = level_5L;
		else
			level5 = level_5U;
	}
	void OnGUI()
	{
		// On a 1024-wide screen, the 200-pixel buttons start at x 312 and 562 on the top row and
		// at 162, 412 and 662 below.
		if(GUI.Button(new Rect(Screen.width/2 - 200, 60, 200, 200),level1))
		{
			Application.LoadLevel("level_1");
		}
		if(GUI.Button(new Rect(Screen.width/2 + 50, 60, 200, 200),level2))
		{
			// Any status other than exactly "unlocked" makes the click do nothing.
			if(level_2 == "unlocked")
				Application.LoadLevel("level_2");
		}
		if(GUI.Button(new Rect(Screen.width/2 - 350,290, 200, 200),level3))
		{
			if(level_3 == "unlocked")
				Application.LoadLevel("level_3");
		}
		if(GUI.Button(new Rect(Screen.width/2 - 100, 290, 200, 200),level4))
		{
			if(level_4 == "unlocked")
				Application.LoadLevel("level_4");
		}
		if(GUI.Button(new Rect(Screen.width/2 + 150, 290, 200, 200),level5))
		{
			if(level_5 == "unlocked")
				Application.LoadLevel("level_5");
		}
	}
}
