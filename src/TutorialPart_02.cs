/*
 * Hooks a button to close this page and advance the index. After 0.6 seconds it lifts that button
 * under the page, and closing returns it to its old parent when one was recorded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialPart_02 : TutorialPage {
	GameObject originalParentGO;
	public GameObject interactableGO;
	public override void showPage()
	{
		canClose = true;
		this.gameObject.SetActive(true);
		if (onShowPageFunc != null) { onShowPageFunc(this); }
		interactableGO.GetComponent<Button>().onClick.AddListener(()=>{toNextPage();});
		StartCoroutine (waitForPauseAnimation (0.6f));
	}
	IEnumerator waitForPauseAnimation(float length)
	{
		yield return new WaitForSeconds (length);
		originalParentGO = interactableGO.transform.parent.gameObject;
		interactableGO.transform.SetParent (this.transform);
	}
	public override void closePage()
	{
		if(canClose)
		{
			// closed before the wait ends, the button was never lifted
			if (originalParentGO != null) { interactableGO.transform.SetParent (originalParentGO.transform); }
			canClose = false;
			this.gameObject.SetActive(false);
			if (onHidePageFunc != null) { onHidePageFunc(this); }
		}
	}

	public void toNextPage()
	{
		interactableGO.GetComponent<Button>().onClick.RemoveAllListeners();
		// The index advances without showing a following page; nothing appears until
		// openNextTutorialPage or another advancing call runs.
		TutorialManager.instance.closePrevTutorialPage ();
	}

	public override void updateLocale ()
	{
	}
}
