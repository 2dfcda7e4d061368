/*
 * Counts this race's coin pickups and score locally for the HUD and achievements, and forwards
 * each pickup to the player_car on playerObj for saving. Touching a coin-tagged trigger destroys
 * the coin and adds 1 coin and 20 points. LateUpdate unlocks achievements at fixed thresholds, and
 * OnGUI draws the two counters.
 */
using System;
using UnityEngine;

[Serializable]
public class player_sc : MonoBehaviour
{
	public GameObject playerObj;

	private int coins;

	private int score;

	public Texture counterTex;

	public Texture counterTex2;

	public GUISkin dstyle;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void LateUpdate()
	{
		// Each check fires only while its saved key is exactly "false", so sendAch is called every
		// frame until that value changes; e.g. the 30th coin triggers ach1.
		if (PlayerPrefs.GetString("ach1") == "false" && coins >= 30)
		{
			GameObject.Find("ach").GetComponent<achievements>().sendAch(1);
		}
		if (PlayerPrefs.GetString("ach3") == "false" && score >= 500)
		{
			GameObject.Find("ach").GetComponent<achievements>().sendAch(3);
		}
		if (PlayerPrefs.GetString("ach12") == "false" && score >= 1000)
		{
			GameObject.Find("ach").GetComponent<achievements>().sendAch(12);
		}
		if (PlayerPrefs.GetString("ach17") == "false" && coins >= 60)
		{
			GameObject.Find("ach").GetComponent<achievements>().sendAch(17);
		}
	}

	public virtual void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.CompareTag("coin"))
		{
			UnityEngine.Object.Destroy(obj.gameObject);
			playerObj.GetComponent<player_car>().getData(20, 1);
			coins++;
			score += 20;
			GameObject.Find("Asound").GetComponent<changeSoundWithScene>().playSound("coin");
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = dstyle;
		GUI.DrawTexture(new Rect(5f, 20f, 160f, 60f), counterTex);
		GUI.Box(new Rect(5f, 20f, 160f, 70f), string.Empty + coins);
		GUI.DrawTexture(new Rect(5f, 90f, 160f, 60f), counterTex2);
		GUI.Box(new Rect(5f, 90f, 160f, 70f), " " + score);
	}
}
