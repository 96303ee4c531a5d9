/*
 * Final speech page of this run. It restarts the next button on show. On leaving, it unlocks the
 * piece of every filled cell, then calls closePrevTutorialPage rather than the close-and-open call
 * the other pages use, so no following page is opened from here.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPart_19_B : TutorialPage
{
    public Text skipButtonText;
    public GameObject nextButtonGO;

    public override void showPage()
    {
        canClose = true;
        this.gameObject.SetActive(true);
        if (onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }

        // Switching off and on re-triggers the button's enable logic.
        nextButtonGO.SetActive(false);
        nextButtonGO.SetActive(true);
    }

    public override void closePage()
    {
        if (canClose)
        {
            canClose = false;
            this.gameObject.SetActive(false);
            if (onHidePageFunc != null)
            {
                onHidePageFunc(this);
            }
        }
    }

    public void toNextPage()
    {
        for (int x = 0; x < gm.boardWidth; x++)
        {
            for (int y = 0; y < gm.boardHeight; y++)
            {
                if (gm.board[x, y].isFilled)
                {
                    gm.board[x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = false;
                }
            }
        }

        // Closes this page only.
        TutorialManager.instance.closePrevTutorialPage();
    }

    override public void updateLocale()
    {
        base.updateLocale();
        skipButtonText.text = Language.Get("SKIP");
        speechText.text = Language.Get("TUTORIAL_GAMEPLAY_4_B");
    }
}
