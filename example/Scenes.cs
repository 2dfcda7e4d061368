// The game's scenes as the engine's scene files would hold them, built in code for the engine
// stand-in. Art and sounds are blank placeholders, each its own object and named after its field.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.Register("mainmenu", MainMenu);
		Engine.Register("player_select", PlayerSelect);
		Engine.Register("level_select", LevelSelect);
		Engine.Register("lap_select", LapSelect);
		foreach (string name in new[] { "achievements", "cradit", "tutorial" })
		{
			Engine.Register(name, () => { Back(); Common(); });
		}
		for (int i = 1; i <= 10; i++)
		{
			Engine.Register("level_" + i, Race);
		}
		Engine.Register("islamabad", Race);
		for (int i = 2; i <= 10; i++)
		{
			Engine.Register("level" + i, Race);
		}
	}

	static void MainMenu()
	{
		mainmenu menu = Add<mainmenu>(new GameObject("menu"));
		menu.exitAds = true;
		menu.bgs = new[] { Art("bgs0"), Art("bgs1"), Art("bgs2"), Art("bgs3") };
		Common();
	}

	static void PlayerSelect()
	{
		Add<carSelect>(new GameObject("carSelect"));
		Markers(5);
		Common();
	}

	static void LapSelect()
	{
		Add<lapSelect>(new GameObject("lapSelect"));
		Markers(11);
		Common();
	}

	static void LevelSelect()
	{
		Add<level_select>(new GameObject("level_select"));
		for (int i = 1; i <= 10; i++)
		{
			GameObject button = new GameObject("level" + i);
			button.AddComponent<AudioSource>();
			button.AddComponent<Collider>();
			Add(button, typeof(mainmenu).Assembly.GetType("LevelButton" + i));
		}
		Back();
		Common();
	}

	/// <summary>
	/// A race: the five player cars with their cameras and race objects, all off until car_true_false
	/// switches the chosen one on; the finish and losing lines, the AI car and the coin spawner.
	/// </summary>
	static void Race()
	{
		new GameObject("timeMesh2").AddComponent<GUIText>();
		car_true_false choice = Add<car_true_false>(new GameObject("carChoice"));
		choice.cars = new GameObject[5];
		choice.cam = new GameObject[5];
		choice.race = new GameObject[5];
		GameObject speedUp = Engine.Prefab("speedUp");
		for (int i = 0; i < 5; i++)
		{
			choice.cars[i] = new GameObject(i == 0 ? "Car" : "Car" + (i + 1));
			choice.cam[i] = new GameObject("Camera" + (i + 1));
			choice.race[i] = new GameObject("race" + (i + 1));
			player_car race = Add<player_car>(choice.race[i]);
			race.mainCamera = choice.cam[i];
			race.speedUp = speedUp;
			choice.cars[i].AddComponent<Collider>();
			Add<player_sc>(choice.cars[i]).playerObj = choice.race[i];
			choice.cars[i].active = choice.cam[i].active = choice.race[i].active = false;
		}
		Add<gamecom>(new GameObject("gamecom")).gameObject.AddComponent<Collider>();
		new GameObject("unlock_t");
		new GameObject("endcam");
		Add<gamelose>(new GameObject("lose")).gameObject.AddComponent<Collider>();
		new GameObject("AI Waypoint-Based Car").AddComponent<Collider>();
		GameObject coin = Engine.Prefab("coin");
		coin.tag = "coin";
		coin.AddComponent<Collider>();
		Add<ObjectRotator>(coin).speedDirections = new Vector3(0f, 5f, 0f);
		Add<true_false>(coin);
		ObjectSpawner spawner = Add<ObjectSpawner>(new GameObject("spawner"));
		spawner.objects = new[] { coin };
		spawner.waitTime = 2f;
		spawner.xMinusPosition = -4f;
		spawner.xPlusPosition = 4f;
		spawner.zPositionObject = choice.cars[0].transform;
		spawner.parentTransform = new GameObject("coins").transform;
		Common();
	}

	/// <summary>
	/// "cars" and the markers car1Pos.. that the pickers move it to.
	/// </summary>
	static void Markers(int count)
	{
		new GameObject("cars").transform.position = new Vector3(10f, 0f, 0f);
		for (int i = 1; i <= count; i++)
		{
			new GameObject("car" + i + "Pos").transform.position = new Vector3(i * 10f, 0f, 0f);
		}
	}

	static void Back()
	{
		GameObject back = new GameObject("back");
		back.AddComponent<AudioSource>();
		back.AddComponent<Collider>();
		WBack button = Add<WBack>(back);
		button.wback = back.AddComponent<GUITexture>();
		button.wback_tex = new[] { Art("wback_released"), Art("wback_pressed") };
		button.wback.texture = button.wback_tex[0];
	}

	/// <summary>
	/// In every scene: "Asound", through which the scripts play their sounds, and "ach".
	/// </summary>
	static void Common()
	{
		GameObject sound = new GameObject("Asound");
		sound.AddComponent<AudioSource>();
		Add<changeSoundWithScene>(sound).playerO = sound;
		GameObject ach = new GameObject("ach");
		ach.AddComponent<AudioSource>().clip = new AudioClip { name = "achievementSound" };
		achievements list = Add<achievements>(ach);
		for (int i = 0; i < 20; i++)
		{
			list.achName[i] = "achievement " + i;
		}
	}

	static T Add<T>(GameObject obj) where T : Component, new()
	{
		return (T)Add(obj, typeof(T));
	}

	/// <summary>
	/// Adds the script and gives each of its texture and clip fields a placeholder of its own.
	/// </summary>
	static Component Add(GameObject obj, Type type)
	{
		Component script = obj.AddComponent(type);
		foreach (FieldInfo field in type.GetFields())
		{
			if (field.GetValue(script) == null && typeof(Texture).IsAssignableFrom(field.FieldType))
			{
				field.SetValue(script, Art(field.Name));
			}
			else if (field.GetValue(script) == null && field.FieldType == typeof(AudioClip))
			{
				field.SetValue(script, new AudioClip { name = field.Name });
			}
		}
		return script;
	}

	static Texture2D Art(string name)
	{
		return new Texture2D(100, 100) { name = name };
	}
}
