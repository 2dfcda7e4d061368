// Stand-in for the iTween tweening plug-in: MoveTo really moves the object's transform to the point
// over that many seconds of game time; a new MoveTo on the same object replaces the one running.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from;

	Vector3 to;

	float duration;

	float elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween running = target.GetComponent<iTween>();
		if (running != null)
		{
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.duration = time;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float done = duration > 0f && elapsed < duration ? elapsed / duration : 1f;
		transform.position = from + (to - from) * done;
		if (done >= 1f)
		{
			Destroy(this);
		}
	}
}
