// Stand-in for the UI toolkit plug-in's swipe detector: a drag that the host delivers, starting
// inside a detector's rect, fires its onSwipe with the drag's main direction. Detectors go with the
// scene that made them.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum SwipeDirection
{
	Left,
	Right,
	Up,
	Down
}

public class UISwipeDetector
{
	internal static readonly List<UISwipeDetector> live = new List<UISwipeDetector>();

	Rect frame;

	public event Action<UISwipeDetector, SwipeDirection> onSwipe;

	public static UISwipeDetector create(Rect frame, int depth)
	{
		UISwipeDetector detector = new UISwipeDetector { frame = frame };
		live.Add(detector);
		return detector;
	}

	/// <summary>
	/// A drag in screen points, top-left origin, so a drag downwards is Down.
	/// </summary>
	internal static void Deliver(float x1, float y1, float x2, float y2)
	{
		float dx = x2 - x1;
		float dy = y2 - y1;
		if (dx == 0f && dy == 0f)
		{
			return;
		}
		SwipeDirection direction = Math.Abs(dx) >= Math.Abs(dy) ? (dx > 0f ? SwipeDirection.Right : SwipeDirection.Left) : (dy > 0f ? SwipeDirection.Down : SwipeDirection.Up);
		foreach (UISwipeDetector detector in live.ToArray())
		{
			if (detector.frame.Contains(x1, y1) && detector.onSwipe != null)
			{
				detector.onSwipe(detector, direction);
			}
		}
	}
}
