/*
 * Speech page that freezes the board while its text shows. showPage activates the page, runs the
 * show callback and sets lockAllControls on the piece tracker of every cell. toNextPage clears
 * that flag on every cell, then asks TutorialManager to close this page and open the next.
 * closePage acts only while canClose is true, so a repeated call does nothing until the next
 * showPage.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPart_13 : TutorialPage
{
    public Text skipButtonText;
    public override void showPage()
    {
        canClose = true;
        this.gameObject.SetActive(true);
        if (onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }

        for (int x = 0; x < gm.boardWidth; x++)
        {
            for (int y = 0; y < gm.boardHeight; y++)
            {
                gm.board[x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = true;
            }
        }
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
        // closePage leaves the locks set, so pieces are released only when the page is left
        // through this method.
        for (int x = 0; x < gm.boardWidth; x++)
        {
            for (int y = 0; y < gm.boardHeight; y++)
            {
                gm.board[x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = false;
            }
        }

        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    override public void updateLocale()
    {
        base.updateLocale();
        skipButtonText.text = Language.Get("SKIP");
        // The speech text key differs between these pages; SKIP labels the skip button.
        speechText.text = Language.Get("TUTORIAL_GAMEPLAY_1");
    }
}
