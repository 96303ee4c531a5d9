/*
 * Enables continuePauseButton and hooks it so one click closes this page, advances the index, and
 * then turns the whole tutorial off.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPart_10 : TutorialPage {
	public GameObject continuePauseButton;
	public override void showPage()
	{
		canClose = true;
		this.gameObject.SetActive(true);
		if (onShowPageFunc != null) { onShowPageFunc(this); }
		continuePauseButton.GetComponent<Button>().interactable = true;
		continuePauseButton.GetComponent<Button>().onClick.AddListener(()=>{toNextPage();});
	}

	public override void closePage()
	{
		if(canClose)
		{
			canClose = false;
			this.gameObject.SetActive(false);
			if (onHidePageFunc != null) { onHidePageFunc(this); }
		}
	}

	public void toClosePage()
	{
		TutorialManager.instance.closePrevTutorialPage ();
	}

	public void toNextPage()
	{
		continuePauseButton.GetComponent<Button>().onClick.RemoveAllListeners();
		TutorialManager.instance.closePrevTutorialPage ();
		// disableTutorial clears tutorialActive, deactivates the manager and saves state 1, so
		// later page calls to the manager do nothing.
		TutorialManager.instance.disableTutorial ();
	}

	public override void updateLocale ()
	{
		
	}
}
