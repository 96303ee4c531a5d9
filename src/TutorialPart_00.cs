/*
 * Opening page whose play button, wired when the page is shown, closes the page and advances the
 * index without showing the next page.
 */
using UnityEngine;
using UnityEngine.UI;
public class TutorialPart_00 : TutorialPage {
	public GameObject playButton;

	public override void showPage()
	{
		canClose = true;
		this.gameObject.SetActive(true);
		if (onShowPageFunc != null) { onShowPageFunc(this); }
		playButton.GetComponent<Button>().onClick.AddListener(()=>{toNextPage();});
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

	public void toNextPage()
	{
		if(TutorialManager.instance.tutorialActive)
		{
			// Removing the listeners keeps repeated showings from stacking click handlers on the
			// button.
			playButton.GetComponent<Button>().onClick.RemoveAllListeners();
			TutorialManager.instance.closePrevTutorialPage ();
		}
	}

	public override void updateLocale ()
	{
	}
}
