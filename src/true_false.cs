/*
 * Destroys its object once no camera renders it any more.
 */
using System;
using UnityEngine;

[Serializable]
public class true_false : MonoBehaviour
{
	public virtual void OnBecameInvisible()
	{
		UnityEngine.Object.Destroy(gameObject);
	}
}
