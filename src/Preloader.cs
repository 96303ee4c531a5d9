/*
 * Shows a loading screen: after half a second it starts loading the SushiSmash scene in the
 * background, and each frame Update scales the progress bar's width to the load's progress value.
 */
using UnityEngine;
using System.Collections;

public class Preloader : MonoBehaviour {

	private AsyncOperation async = null;

	public GameObject progressBar;
	public float progressionIndi;

	// Use this for initialization
	void Start () {
		progressionIndi = 0f;

		progressBar.transform.localScale = new Vector3 (progressionIndi, 1, 1);

		StartCoroutine(LoadALevel("SushiSmash"));

	}

	void Update() {
		if (async != null) {

			progressionIndi = async.progress;

			progressBar.transform.localScale = new Vector3 (progressionIndi, 1, 1);


		}
	}

	private IEnumerator LoadALevel(string levelName){
		yield return new WaitForSeconds (0.5f);
		async = Application.LoadLevelAsync (levelName);
		yield return async;
	}


}
