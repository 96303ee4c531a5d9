/*
 * Board-freezing speech page. showPage sets lockAllControls on the piece of each cell, and
 * toNextPage clears it on each cell before TutorialManager moves from this page to the next.
 * canClose makes closePage run its hide steps once per showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPart_15_A : TutorialPage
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



    /// <summary>
    /// Unlocking happens here and not in closePage; a page closed by other code leaves every piece
    /// locked.
    /// </summary>
    public void toNextPage()
    {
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
        // Speech key for this page; the button always reads SKIP.
        speechText.text = Language.Get("TUTORIAL_GAMEPLAY_3_A");
    }
}
