using UnityEngine;

/// <summary>
/// Seconds since the game started, from the engine's clock.
/// </summary>
public class timeSinceStart
{
	public static float SinceTime
	{
		get { return Time.realtimeSinceStartup; }
	}
}
