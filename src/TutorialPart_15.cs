/*
 * Speech page that locks every piece on the board in showPage. It unlocks every piece again in
 * toNextPage, just before TutorialManager closes this page and opens the next one. closePage only
 * hides the page and runs the hide callback once per showing, guarded by canClose.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPart_15 : TutorialPage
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
    /// This is the only method here that releases the pieces, so a page closed another way leaves
    /// the board locked.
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
        // Shown under the localised skip label.
        speechText.text = Language.Get("TUTORIAL_GAMEPLAY_2");
    }
}
