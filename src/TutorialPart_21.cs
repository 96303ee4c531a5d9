/*
 * Speech page with no skip button. It locks each cell's piece when shown, and unlocks each one in
 * toNextPage before TutorialManager closes this page and opens the next. closePage only hides the
 * page and runs the hide callback, once per showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPart_21 : TutorialPage
{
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
    /// Pieces locked in showPage are released only here; closePage keeps them locked.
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
        // Only the speech text is localised, as this page has no skip label.
        speechText.text = Language.Get("TUTORIAL_GAMEPLAY_5");
    }
}
