/*
 * Locks the board while shown. toNextPage unlocks it, calls removeTarget on prevTarget and
 * changeTarget on interactableTarget with that target's own object, then shows the next page.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPart_04 : TutorialPage {
	public targetScript prevTarget;
	public targetScript interactableTarget;
	public override void showPage()
	{
		canClose = true;
		this.gameObject.SetActive(true);
		if (onShowPageFunc != null) { onShowPageFunc(this); }
		for (int x = 0; x < gm.boardWidth; x++)
		{
			for (int y = 0; y < gm.boardHeight; y++)
			{
				gm.board [x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = true;
			}
		}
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
		for (int x = 0; x < gm.boardWidth; x++)
		{
			for (int y = 0; y < gm.boardHeight; y++)
			{
				gm.board [x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = false;
			}
		}
		// Both target calls run before the manager advances, so they take effect before the next
		// page's showPage.
		prevTarget.removeTarget ();
		interactableTarget.changeTarget (interactableTarget.gameObject);
		TutorialManager.instance.closePrevOpenNextTutorialPage ();
	}

	public override void updateLocale ()
	{
		base.updateLocale ();
		speechText.text = Language.Get ("TUTORIAL_CUST_0");
	}
}
