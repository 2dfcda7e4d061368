// The engine's host part: registers the scenes, loads "mainmenu", then runs one command a line from
// standard input and prints after each what the game loaded, played, opened or reported.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Host.Start();
string line;
// The loop ends at end of input, or once a command or a script sets QuitRequested, for example
// through "quit" or Application.Quit.
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
	Host.Do(line);
}

public static class Host
{
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.Load("mainmenu");
		Engine.Frame();
		Print();
	}

	/// <summary>
	/// Runs one command; each input command (click, key, swipe, send, hit) runs one frame with it.
	/// </summary>
	public static void Do(string line)
	{
		// Empty entries are dropped, so runs of spaces don't count as words and a blank line gives
		// no words, which the "" case below accepts.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (word.Length == 0 ? string.Empty : word[0])
			{
				case "":
					break;
				case "load":
					Engine.Load(word[1]);
					Engine.Frame();
					break;
				case "frames":
					Frames(int.Parse(word[1]));
					break;
				case "wait":
					// Seconds become whole frames of Engine.Step: "wait 1" gives 1 / 0.02 = 50
					// frames, and "wait 0.03" gives 1.5, which Math.Round turns into 2.
					Frames((int)Math.Round(Number(word[1]) / Engine.Step));
					break;
				case "click":
					Engine.Click(Number(word[1]), Number(word[2]));
					break;
				case "key":
					Engine.Key(Enum.Parse<KeyCode>(word[1], true));
					break;
				case "swipe":
					Engine.Swipe(Number(word[1]), Number(word[2]), Number(word[3]), Number(word[4]));
					break;
				case "send":
					// A fourth word, when given, is passed as the message's string value;
					// otherwise the message gets null.
					Find(word[1]).SendMessage(word[2], word.Length > 3 ? word[3] : null);
					Engine.Frame();
					break;
				case "hit":
					// The first name is one word, and every word after it is joined back into the
					// second name, so "hit Car AI Waypoint-Based Car" makes "AI Waypoint-Based
					// Car" touch "Car".
					Engine.Touch(Find(word[1]), Find(string.Join(" ", word.Skip(2))));
					break;
				case "prefs":
					foreach (var pref in Engine.Prefs)
					{
						Console.WriteLine(pref.Key + " = " + pref.Value);
					}
					break;
				case "screen":
					Engine.Shown.ForEach(Console.WriteLine);
					Console.WriteLine("audio " + (AudioListener.pause ? "paused" : "on"));
					foreach (GameObject obj in Engine.Objects)
					{
						GUIText text = obj.GetComponent<GUIText>();
						GUITexture image = obj.GetComponent<GUITexture>();
						if (text != null)
						{
							Console.WriteLine("text " + obj.name + " " + text.text);
						}
						if (image != null)
						{
							Console.WriteLine("guitexture " + obj.name + " " + (image.texture == null ? "none" : image.texture.name));
						}
					}
					break;
				case "objects":
					foreach (GameObject obj in Engine.Objects)
					{
						Transform at = obj.transform;
						Console.WriteLine(obj.name + " at " + at.position + " turned " + at.eulerAngles + (at.parent == null ? string.Empty : " in " + at.parent.gameObject.name));
					}
					break;
				case "quit":
					Engine.QuitRequested = true;
					break;
				default:
					Console.WriteLine("unknown command " + word[0]);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine("cannot: " + line + " (" + e.Message + ")");
		}
		// This also runs after a reported error, so whatever the command logged before it failed
		// is still printed.
		Print();
	}

	static void Frames(int count)
	{
		// Stops early once a frame asks to quit, so later frames don't run.
		for (int i = 0; i < count && !Engine.QuitRequested; i++)
		{
			Engine.Frame();
		}
	}

	static float Number(string text)
	{
		// The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name)
	{
		GameObject obj = GameObject.Find(name);
		if (obj == null)
		{
			// Throwing ArgumentException lets Do report the name instead of failing later on null.
			throw new ArgumentException("no active object " + name);
		}
		return obj;
	}

	/// <summary>
	/// What the frames since the last command recorded; repeats are counted, not repeated.
	/// </summary>
	static void Print()
	{
		// Equal lines are grouped even when they are not adjacent, in order of first appearance;
		// three equal sound lines print once with " (3 times)".
		foreach (IGrouping<string, string> entry in Engine.Log.GroupBy(l => l))
		{
			Console.WriteLine(entry.Count() > 1 ? entry.Key + " (" + entry.Count() + " times)" : entry.Key);
		}
		// Cleared so that the next command prints only what its own frames recorded.
		Engine.Log.Clear();
	}
}
