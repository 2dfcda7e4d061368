using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the example does: its scenes, the engine stand-in and the host's commands,
/// from a new start with the game's statics cleared; returns what the host printed.
/// </summary>
public abstract class Play
{
	protected Play()
	{
		player_car.finish = player_car.added = false;
		Printed = Capture(Host.Start);
	}

	protected string Printed;

	protected static string Do(params string[] lines)
	{
		return Capture(() => Array.ForEach(lines, Host.Do));
	}

	static string Capture(Action run)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static int Int(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	protected static bool Shows(string text)
	{
		return Engine.Shown.Any(s => s.Contains(text));
	}

	protected static bool On(string name)
	{
		return GameObject.Find(name) != null;
	}

	/// <summary>
	/// Into a race with the car chosen, past the countdown.
	/// </summary>
	protected static void Race(string level, string car = "PlayerCar1")
	{
		PlayerPrefs.SetString("playerSelect", car);
		Do("load " + level, "wait 3");
	}
}
