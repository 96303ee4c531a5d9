/*
 * Speech page that locks the piece of every cell when shown. toNextPage unlocks every cell and
 * hands over to TutorialManager to close this page and open the next. closePage does its hide work
 * only once per showing, because canClose is cleared on the first call.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPart_17 : TutorialPage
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
    /// The only place here that clears the locks; closePage does not touch them.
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
        // Speech key for this page, after the shared skip label.
        speechText.text = Language.Get("TUTORIAL_GAMEPLAY_3");
    }
}
