/*
 * Locks every board piece while shown, and toNextPage unlocks them all and advances to show the
 * following page. Its texts are the skip label and the intro speech.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPart_03 : TutorialPage {
	public Text skipButtonText;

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
		// Unlocking runs before advancing, so a next page that locks the board again leaves it
		// locked.
		TutorialManager.instance.closePrevOpenNextTutorialPage ();
	}

	public override void updateLocale ()
	{
		base.updateLocale ();
		skipButtonText.text = Language.Get ("SKIP");
		speechText.text = Language.Get ("TUTORIAL_INTRO");
	}
}
