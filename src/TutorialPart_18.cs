/*
 * Power-move step. showPage locks every piece except (2,2) and (1,2), places the finger pointer on
 * (1,2) and lifts those two plus (3,3) and (3,1) to sorting order 1. A coroutine polls for
 * PuzzlePowerAnimation or FlyingSushi objects. While any exist it hides the pointer and locks
 * every filled cell. Once the pointer is hidden and both are gone, it waits half a second and
 * opens the next page, leaving the pieces locked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialPart_18 : TutorialPage
{
    public Text skipButtonText;
    public GameObject fingerPointer;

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

                // Unlike the other steps, two pieces stay controllable here, (2,2) and (1,2); only
                // (1,2) gets the pointer.
                if (x == 2 && y == 2)
                {
                    gm.board[x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = false;
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }

                if (x == 1 && y == 2)
                {
                    Vector3 newPos = new Vector3(gm.board[x, y].piece.thisPiece.transform.position.x, gm.board[x, y].piece.thisPiece.transform.position.y, fingerPointer.transform.position.z);
                    fingerPointer.transform.position = newPos;
                    fingerPointer.transform.Find("PosOff/Pointer").GetComponent<SpriteRenderer>().sortingOrder = 1;
                    gm.board[x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = false;
                    gm.board[x, y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
                }

                if (x == 3 && y == 3)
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
    /// Each frame, lifts any swipe line whose order is not yet 1, so new lines draw with the
    /// highlighted cells.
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
    /// Polls at least 0.01 s apart. The hidden finger pointer acts as the sign that an effect
    /// started: showPage does not activate it, so it must already be active or the first empty
    /// check ends the loop.
    /// </summary>
    IEnumerator CheckSwipedAndFlyingSushi()
    {
        while (true)
        {
            GameObject[] puzzlePowerGO = GameObject.FindGameObjectsWithTag("PuzzlePowerAnimation");
            GameObject[] flyingSushi = GameObject.FindGameObjectsWithTag("FlyingSushi");

            if (puzzlePowerGO.Length > 0 || flyingSushi.Length > 0)
            {
                fingerPointer.SetActive(false);

                for (int x = 0; x < gm.boardWidth; x++)
                {
                    for (int y = 0; y < gm.boardHeight; y++)
                    {
                        // Only filled cells are locked, as empty cells may have no piece to reach.
                        if (gm.board[x, y].isFilled)
                        {
                            gm.board[x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = true;
                        }
                    }
                }
            }

            // Example: power animation seen at 1.00 s hides the pointer. At 1.80 s both searches
            // are empty, so after 0.5 s more, at 2.30 s, toNextPage runs.
            if (!fingerPointer.activeSelf && flyingSushi.Length == 0 && puzzlePowerGO.Length == 0)
            {
                yield return new WaitForSeconds(0.5f);
                break;
            }

            yield return new WaitForSeconds(0.01f);
        }

        toNextPage();
    }


    /// <summary>
    /// Pieces locked by the coroutine are not unlocked here.
    /// </summary>
    public void toNextPage()
    {
        TutorialManager.instance.closePrevOpenNextTutorialPage();
    }

    override public void updateLocale()
    {
        base.updateLocale();
        skipButtonText.text = Language.Get("SKIP");
    }
}
