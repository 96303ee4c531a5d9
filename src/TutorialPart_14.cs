/*
 * Guided swipe step. showPage zeroes the piece logic's minChainAppear, sets gm.minSwipeMatch to 5
 * and locks every piece except the one at (0,2), where it places the finger pointer. It lifts a
 * path of five cells to sorting order 1, then starts a coroutine. The coroutine waits until
 * FlyingSushi-tagged objects appear and then all vanish, and calls toNextPage. toNextPage unlocks
 * every piece, restores both values from TutorialManager and opens the next page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialPart_14 : TutorialPage
{

    /// <summary>
    /// Latches true the first time a FlyingSushi object exists, so an empty search before the swipe
    /// is not taken as its end.
    /// </summary>
    bool sushiSetToFly;
    public Text skipButtonText;
    public GameObject fingerPointer;

    /// <summary>
    /// Its minChainAppear is zeroed for this step and set back to TutorialManager.oVerMin in
    /// toNextPage.
    /// </summary>
    public JSFVerticalPiece tempChangePieceLogic;

    public override void showPage()
    {
        canClose = true;
        this.gameObject.SetActive(true);
        if (onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }

        // Both values are restored only in toNextPage; closePage leaves the tutorial values in
        // place.
        gm.minSwipeMatch = 5;
        tempChangePieceLogic.minChainAppear = 0;
        for (int x = 0; x < gm.boardWidth; x++)
        {
            for (int y = 0; y < gm.boardHeight; y++)
            {
                gm.board[x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = true;

                if (x == 0 && y == 2)
                {
                    // Takes x and y from the piece but keeps the pointer's own z, so its depth
                    // does not change.
                    Vector3 newPos = new Vector3(gm.board[x, y].piece.thisPiece.transform.position.x, gm.board[x, y].piece.thisPiece.transform.position.y, fingerPointer.transform.position.z);
                    fingerPointer.transform.position = newPos;
                    fingerPointer.transform.Find("PosOff/Pointer").GetComponent<SpriteRenderer>().sortingOrder = 1;
                    gm.board[x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = false;
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }
                // Cells (0,3), (1,4), (2,3) and (3,3) get a higher sorting order but stay locked.
                // With (0,2) they make five highlighted cells, the same count as minSwipeMatch.
                if (x == 0 && y == 3)
                {
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }

                if (x == 1 && y == 4)
                {
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }

                if (x == 2 && y == 3)
                {
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }

                if (x == 3 && y == 3)
                {
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }
            }
        }

        StartCoroutine(CheckSwipedAndFlyingSushi());
    }

    /// <summary>
    /// Runs each frame while the page is active, so swipe lines created after showPage are also
    /// lifted to order 1 above the board.
    /// </summary>
    void Update()
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("SwipeLine"))
        {
            if (go.GetComponent<SpriteRenderer>().sortingOrder != 1)
            {
                go.GetComponent<SpriteRenderer>().sortingOrder = 1;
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

    IEnumerator CheckSwipedAndFlyingSushi()
    {
        // Checks once per frame. Example: sushi found on frame 10 latches the flag. The check
        // after each yield then breaks the loop on the first frame the tag search returns nothing.
        while (true)
        {
            if (GameObject.FindGameObjectsWithTag("FlyingSushi").Length > 0)
            {
                // Sushi started moving
                sushiSetToFly = true;
                yield return null;
            } else
            {
                yield return null;
            }

            if (sushiSetToFly && GameObject.FindGameObjectsWithTag("FlyingSushi").Length == 0)
            {
                // All the sushi now stop moving
                break;
            }
        }

        toNextPage();
    }


    public void toNextPage()
    {
        for (int x = 0; x < gm.boardWidth; x++)
        {
            for (int y = 0; y < gm.boardHeight; y++)
            {
                gm.board[x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = false;
            }
        }

        tempChangePieceLogic.minChainAppear = TutorialManager.instance.oVerMin;
        gm.minSwipeMatch = TutorialManager.instance.oChainMin;
        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    override public void updateLocale()
    {
        base.updateLocale();
        skipButtonText.text = Language.Get("SKIP");
    }
}
