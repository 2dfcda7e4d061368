/*
 * Turns the object by speedDirections Euler degrees every frame, unscaled by frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectRotator : MonoBehaviour
{
	public Vector3 speedDirections;

	public virtual void LateUpdate()
	{
		gameObject.transform.Rotate(speedDirections);
	}
}
