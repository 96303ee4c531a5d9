/*
 * Second guided swipe step, built like the vertical one but with a horizontal piece logic.
 * showPage zeroes its minChainAppear and sets gm.minSwipeMatch to 7. It locks all pieces except
 * (6,5), places the finger pointer there and lifts a seven-cell path to sorting order 1. A
 * per-frame coroutine waits until FlyingSushi objects appear and then all disappear. It then calls
 * toNextPage, which unlocks all pieces, restores minChainAppear from oHorMin and minSwipeMatch
 * from oChainMin, and opens the next page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialPart_16 : TutorialPage
{

    /// <summary>
    /// Becomes true once any FlyingSushi object is seen; until then an empty search does not end
    /// the coroutine.
    /// </summary>
    bool sushiSetToFly;
    public Text skipButtonText;
    public GameObject fingerPointer;

    /// <summary>
    /// Only this piece logic's minChainAppear is changed for the step; toNextPage puts back
    /// TutorialManager.oHorMin.
    /// </summary>
    public JSFHorizontalPiece tempChangePieceLogic;

    public override void showPage()
    {
        canClose = true;
        this.gameObject.SetActive(true);
        if (onShowPageFunc != null)
        {
            onShowPageFunc(this);
        }

        tempChangePieceLogic.minChainAppear = 0;
        // These two values stay changed until toNextPage; closePage does not restore them.
        gm.minSwipeMatch = 7;
        for (int x = 0; x < gm.boardWidth; x++)
        {
            for (int y = 0; y < gm.boardHeight; y++)
            {
                gm.board[x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = true;

                if (x == 6 && y == 5)
                {
                    // The pointer keeps its own z and takes the piece's x and y, so only its
                    // position in the plane changes.
                    Vector3 newPos = new Vector3(gm.board[x, y].piece.thisPiece.transform.position.x, gm.board[x, y].piece.thisPiece.transform.position.y, fingerPointer.transform.position.z);
                    fingerPointer.transform.position = newPos;
                    fingerPointer.transform.Find("PosOff/Pointer").GetComponent<SpriteRenderer>().sortingOrder = 1;
                    gm.board[x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = false;
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }

                // Cells (6,4), (6,3), (5,3), (5,2), (4,1) and (3,1) are lifted but left locked.
                // With (6,5) that is seven cells, matching minSwipeMatch 7.
                if (x == 6 && y == 4)
                {
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }

                if (x == 6 && y == 3)
                {
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }

                if (x == 5 && y == 3)
                {
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }

                if (x == 5 && y == 2)
                {
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }

                if (x == 4 && y == 1)
                {
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }

                if (x == 3 && y == 1)
                {
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }
            }
        }

        StartCoroutine(CheckSwipedAndFlyingSushi());
    }

    /// <summary>
    /// Runs every frame while the page is active, lifting swipe lines created after showPage to the
    /// same order as the highlighted cells.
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

    /// <summary>
    /// Example: sushi appear on frame 20 and set the flag. On a later frame, the check after the
    /// yield finds no FlyingSushi and the loop breaks. Before any sushi appear, frames with none
    /// just keep waiting.
    /// </summary>
    IEnumerator CheckSwipedAndFlyingSushi()
    {
        while (true)
        {
            if (GameObject.FindGameObjectsWithTag("FlyingSushi").Length > 0)
            {
                // Sushi started moving
                sushiSetToFly = true;
                yield return null;
            }
            else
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

        tempChangePieceLogic.minChainAppear = TutorialManager.instance.oHorMin;
        gm.minSwipeMatch = TutorialManager.instance.oChainMin;
        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    override public void updateLocale()
    {
        base.updateLocale();
        skipButtonText.text = Language.Get("SKIP");
    }
}
