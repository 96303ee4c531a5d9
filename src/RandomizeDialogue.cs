/*
 * Holds greeting, complaint and leave lines, and writes one picked at random into this object's
 * Text when NormalCustomerClass's dialogue coroutines ask. The integer Random.Range excludes
 * Count, so every index is valid, but an empty list throws.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI; // Required when Using UI elements.

public class RandomizeDialogue : MonoBehaviour {

	public List<string> randomSeatString;

	public List<string> randomStrings;

	public List<string> randomLeaveSeatString;

	// Use this for initialization
	void Start () {

	}

	public void randomizeText () {
		int randomNum = Random.Range (0, randomStrings.Count);
		GetComponent<Text> ().text = randomStrings [randomNum];
	}

	public void randomizeSeatText () {
		int randomNum = Random.Range (0, randomSeatString.Count);
		GetComponent<Text> ().text = randomSeatString [randomNum];
	}

	public void randomizeLeaveSeatText () {
		int randomNum = Random.Range (0, randomLeaveSeatString.Count);
		GetComponent<Text> ().text = randomLeaveSeatString [randomNum];
	}
}
