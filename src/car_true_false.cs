/*
 * Turns on the vehicle the player picked: Awake reads the saved "playerSelect" name and activates
 * the car, camera and race objects that share its index in the three arrays. An unknown or missing
 * name activates none of them.
 */
using UnityEngine;

[System.Serializable]
public class car_true_false : MonoBehaviour {

	public GameObject soundObject;

	public GameObject[] cars;

	// current selected vehicle name
	public string currentCar;

	// car changing manager here
	public GameObject[] cam;
	public GameObject[] race;

	public virtual void Awake (){

		// car objects
		soundObject = GameObject.Find("Asound");
		currentCar = PlayerPrefs.GetString("playerSelect");

		// select car from home screen--
		switch (currentCar){
			// Index is the car number minus one ("PlayerCar3" uses index 2), so cars, cam and race
			// each need five entries in the same order.
			case "PlayerCar1":
				cars[0].SetActiveRecursively(true);
				cam[0].SetActiveRecursively(true);
				race[0].SetActiveRecursively(true);
				break;
			case "PlayerCar2":
				cars[1].SetActiveRecursively(true);
				cam[1].SetActiveRecursively(true);
				race[1].SetActiveRecursively(true);
				break;
			case "PlayerCar3":
				cars[2].SetActiveRecursively(true);
				cam[2].SetActiveRecursively(true);
				race[2].SetActiveRecursively(true);
				break;
			case "PlayerCar4":
				cars[3].SetActiveRecursively(true);
				cam[3].SetActiveRecursively(true);
				race[3].SetActiveRecursively(true);
				break;
			case "PlayerCar5":
				cars[4].SetActiveRecursively(true);
				cam[4].SetActiveRecursively(true);
				race[4].SetActiveRecursively(true);
				break;
		}

	}
}
