using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dim layer behind the top menu, a sibling of the menus. hideAll puts it over everything.
/// </summary>
public class Blocker : MonoBehaviour {
	public Text loadingText;

	public void init () {
		gameObject.SetActive (false);
	}

	public void hideAll (bool showLoadingText) {
		gameObject.SetActive (true);
		transform.SetAsLastSibling ();
		loadingText.gameObject.SetActive (showLoadingText);
	}

	public void hideMenu () {
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Goes just below the menu: taking the blocker out from before the menu moves the menu down one.
	/// </summary>
	public void showMenu (GameObject menu) {
		gameObject.SetActive (true);
		loadingText.gameObject.SetActive (false);
		int index = menu.transform.GetSiblingIndex ();
		if (transform.GetSiblingIndex () < index) {
			index--;
		}
		transform.SetSiblingIndex (index);
	}

	public void updateLocale () {
		loadingText.text = Language.Get ("LOADING") + "...";
	}
}
