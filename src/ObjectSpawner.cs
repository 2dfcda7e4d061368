/*
 * After a 4-second delay, spawns a random prefab from objects every waitTime seconds. Each one
 * lands 40 units beyond zPositionObject in z and is parented under parentTransform. Each
 * genrateObject run spawns one object and then starts the next run.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ObjectSpawner : MonoBehaviour
{
	public GameObject[] objects;

	public float waitTime;

	public float xMinusPosition;

	public float xPlusPosition;

	public float yPosition;

	public Transform zPositionObject;

	public Transform parentTransform;

	public virtual void Start()
	{
		StartCoroutine("Start3");
	}

	public virtual IEnumerator Start3()
	{
		yield return new WaitForSeconds(4f);
		StartCoroutine("genrateObject");
		StopCoroutine("Start3");
	}

	public virtual IEnumerator genrateObject()
	{
		yield return new WaitForSeconds(waitTime);
		// The int Range excludes its upper bound, so indices run from 0 to Length-1 and objects
		// must not be empty.
		GameObject spawned = UnityEngine.Object.Instantiate(objects[UnityEngine.Random.Range(0, objects.Length)], new Vector3(UnityEngine.Random.Range(xMinusPosition, xPlusPosition), yPosition, zPositionObject.position.z + 40.0f), Quaternion.identity) as GameObject;
		spawned.transform.parent = parentTransform;
		StartCoroutine("genrateObject");
	}
}
