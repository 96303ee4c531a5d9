/*
 * One second after showing, this page moves a button under itself and hooks that button to advance
 * to the next page. If the player already has more gacha unlocks than
 * numberOfUniqueCharBeforeGacha, it jumps ahead 21 pages instead. Closing puts the button back
 * under its former parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialPart_01 : TutorialPage {
	public int numberOfUniqueCharBeforeGacha;
	GameObject originalParentGO;
	public GameObject interactableGO;
	public override void showPage()
	{
		canClose = true;
		this.gameObject.SetActive(true);
		if (onShowPageFunc != null) { onShowPageFunc(this); }
		StartCoroutine(waitCurtainOpenAnimation()); 
	}

	IEnumerator waitCurtainOpenAnimation()
	{
		yield return new WaitForSeconds (1f);

		// The original parent is recorded here so that closePage can return the button to it.
		originalParentGO = interactableGO.transform.parent.gameObject;
		interactableGO.transform.SetParent (this.transform);
		interactableGO.GetComponent<Button>().onClick.AddListener(()=>{toNextPage();});

		// With a threshold of 2, three unlocks trigger the skip, while exactly two do not.
		if(GameState.instance.me.getGachaUnlockedCount() > numberOfUniqueCharBeforeGacha)
		{
			toSkipPage();
		}
	}
	public override void closePage()
	{
		if(canClose)
		{
			canClose = false;
			this.gameObject.SetActive(false);
			if (onHidePageFunc != null) { onHidePageFunc(this); }
			interactableGO.transform.SetParent (originalParentGO.transform);
		}
	}

	public void toSkipPage()//so that they don't have to do the whole tutorial again, just did it
	{
		TutorialManager.instance.skipByPages(21);
	}

	public void toNextPage()
	{
		interactableGO.GetComponent<Button>().onClick.RemoveAllListeners();
		TutorialManager.instance.closePrevOpenNextTutorialPage ();
	}

	public override void updateLocale ()
	{
	}
}
