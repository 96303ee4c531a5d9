/*
 * Speech page with a next button. showPage restarts that button by switching it off and on.
 * toNextPage unlocks the piece of each filled cell, which releases the board left locked by the
 * power-move step, then opens the next page. closePage's hide work runs once per showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPart_19 : TutorialPage {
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

        // Off then on makes Unity run the button's OnDisable and OnEnable again, re-running
        // whatever its components do when enabled.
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
                // Empty cells are skipped.
                if (gm.board[x, y].isFilled)
                {
                    gm.board[x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = false;
                }
            }
        }

        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    override public void updateLocale()
    {
        base.updateLocale();
        skipButtonText.text = Language.Get("SKIP");
        speechText.text = Language.Get("TUTORIAL_GAMEPLAY_4");
    }
}
