/*
 * Runs one race's countdown, pause menu and result saving. Update counts startingTime down to GO,
 * which clears the static finish and added flags, and timerStart then counts race time once the
 * countdown text has hidden itself. Coin pickups add to score and coins through getData. When
 * finish turns true again, about 3 s after the race passes 120 s, LateUpdate writes the results
 * once. backMenu is the pause state shared by Escape, the pause button and OnGUI.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class player_car : MonoBehaviour
{
	public bool go;

	/// <summary>
	/// Countdown in seconds, shown rounded so 3, 2 and 1 appear; GO replaces it once the value
	/// drops below 1.
	/// </summary>
	private float startingTime = 3f;

	private int sTimeShow;

	public GUIText timeMesh;

	public GameObject mainCamera;

	private bool backMenu;

	public GameObject speedUp;

	/// <summary>
	/// Allows a single speed-up effect, spawned once race time passes 4 s.
	/// </summary>
	public bool speedUpI = true;

	private float Timer;

	/// <summary>
	/// Race time rounded to whole seconds; it drives the speed-up past 4 s and the race end past
	/// 120 s.
	/// </summary>
	private int raceSeconds;

	public int score;

	public int hScore;

	public int coins;

	public int tCoins;

	/// <summary>
	/// These statics outlive scene loads and are shared by every player_car: finish marks results
	/// ready to save, and added marks them as saved.
	/// </summary>
	[NonSerialized]
	public static bool finish;

	[NonSerialized]
	public static bool added;

	public GUIStyle resume;

	public GUIStyle restart;

	public GUIStyle exit;

	public GUIStyle pauseBtn;

	public virtual void Start()
	{
		timeMesh = GameObject.Find("timeMesh2").GetComponent<GUIText>();
		PlayerPrefs.SetInt("gamePlay", PlayerPrefs.GetInt("gamePlay") + 1);
		// Because added keeps its value across loads, the first LateUpdate saves a zero-score
		// result only if added is still false here.
		finish = true;
		Time.timeScale = 1f;
		Screen.sleepTimeout = -1;
	}

	/// <summary>
	/// Saves once per finish; added is cleared when the countdown ends, so every race saves.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (finish && !added)
		{
			added = true;
			// The saved score gets a bonus of 10 per full 100 points; e.g. 250 saves 250 + 2*10 =
			// 270, since integer division drops the remainder.
			PlayerPrefs.SetInt("score", score + score / 100 * 10);
			PlayerPrefs.SetInt("coins", coins);
			// The comparison uses the raw score but stores the bonus-added value; e.g. a score of
			// 250 beats a stored 260 and writes 270.
			if (score > PlayerPrefs.GetInt("hScore"))
			{
				PlayerPrefs.SetInt("hScore", score + score / 100 * 10);
			}
			// This race's coins add onto the lifetime tCoins total, while the coins key is simply
			// overwritten.
			PlayerPrefs.SetInt("tCoins", coins + PlayerPrefs.GetInt("tCoins"));
		}
	}

	public virtual void Update()
	{
		// The go flag makes this branch run once; GO and its hide coroutine are skipped if the
		// game is paused at that moment.
		if (startingTime < 1f && !go)
		{
			go = true;
			finish = false;
			added = false;
			if (!backMenu)
			{
				if (timeMesh)
				{
					timeMesh.text = "GO";
				}
				StartCoroutine(disableStartTime());
			}
		}
		else if (!go)
		{
			// Uses scaled time, so the countdown halts while OnGUI holds timeScale at 0.
			startingTime -= Time.deltaTime;
			sTimeShow = Mathf.RoundToInt(startingTime);
			timeMesh.text = sTimeShow.ToString();
		}
		timerStart();
		// Escape resumes the same way the Resume button does, or pauses by setting backMenu alone;
		// unlike the pause button, that pause path leaves audio playing.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (backMenu)
			{
				backMenu = false;
				Time.timeScale = 1f;
				AudioListener.pause = GameObject.Find("Asound").GetComponent<changeSoundWithScene>().isMute;
			}
			else
			{
				backMenu = true;
			}
		}
	}

	/// <summary>
	/// Hides the GO text after a second, and hiding it is what lets timerStart begin counting race
	/// time.
	/// </summary>
	public virtual IEnumerator disableStartTime()
	{
		yield return new WaitForSeconds(1f);
		timeMesh.gameObject.SetActive(false);
	}

	public virtual void timerStart()
	{
		// Race time runs only with a camera assigned, after the countdown text is hidden, and
		// while the game is not paused.
		if (mainCamera && !timeMesh.gameObject.active && !backMenu)
		{
			Timer += Time.deltaTime;
			raceSeconds = Mathf.RoundToInt(Timer);
			if (raceSeconds > 4 && speedUpI)
			{
				speedUpI = false;
				// The 4 s Destroy delay removes the spawned effect on its own.
				UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(speedUp, transform.position, Quaternion.identity), 4f);
			}
			// After about 120 s this race's car (car_true_false keeps cars and race objects in the
			// same order) is disabled; this check repeats every frame afterwards and starts gameOver
			// again each time.
			if (raceSeconds > 120)
			{
				car_true_false choice = UnityEngine.Object.FindObjectOfType(typeof(car_true_false)) as car_true_false;
				choice.cars[System.Array.IndexOf(choice.race, gameObject)].active = false;
				StartCoroutine(gameOver());
			}
		}
	}

	/// <summary>
	/// Called by player_sc for each coin (20 points, 1 coin); the totals reach PlayerPrefs only at
	/// the next save in LateUpdate.
	/// </summary>
	public virtual void getData(int sc, int cn)
	{
		coins += cn;
		score += sc;
	}

	/// <summary>
	/// Marks the race finished 3 s of scaled time later, which lets LateUpdate save the result
	/// once.
	/// </summary>
	public virtual IEnumerator gameOver()
	{
		yield return new WaitForSeconds(3f);
		finish = true;
	}

	public virtual void OnGUI()
	{
		// Changes the font sizes on the active skin itself, so other GUI drawn with that skin uses
		// them too.
		GUI.skin.box.fontSize = 26;
		GUI.skin.button.fontSize = 20;
		// The pause button toggles backMenu, and pausing also pauses the audio listener.
		if (GUI.Button(new Rect(Screen.width - 90, 235f, 80f, 80f), string.Empty, pauseBtn))
		{
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
			if (backMenu)
			{
				backMenu = false;
				Time.timeScale = 1f;
				AudioListener.pause = GameObject.Find("Asound").GetComponent<changeSoundWithScene>().isMute;
			}
			else
			{
				AudioListener.pause = true;
				backMenu = true;
			}
		}
		// timeScale is forced to 0 every GUI pass while paused, so only the Resume/Escape paths
		// that clear backMenu undo it; they also give audio back unless the player muted it.
		if (backMenu)
		{
			Time.timeScale = 0f;
			if (GUI.Button(new Rect(Screen.width / 2 - 150, 200f, 300f, 70f), "Resume", resume))
			{
				backMenu = false;
				Time.timeScale = 1f;
				AudioListener.pause = GameObject.Find("Asound").GetComponent<changeSoundWithScene>().isMute;
				GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
			}
			if (GUI.Button(new Rect(Screen.width / 2 - 150, 280f, 300f, 70f), "Restart", restart))
			{
				GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
				// Reloads the current scene; timeScale stays 0 until the new scene's Start sets it
				// back to 1.
				Application.LoadLevel(Application.loadedLevel);
			}
			if (GUI.Button(new Rect(Screen.width / 2 - 150, 360f, 300f, 70f), "Main Menu", exit))
			{
				GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("button");
				// Loads build index 0, the scene this button labels Main Menu, whose Awake resets
				// timeScale to 1.
				Application.LoadLevel(0);
			}
		}
	}
}
