/*
 * Guided swipe page that locks the board except the piece at column 2, row 3, and puts the finger
 * pointer on that piece. It raises that piece and its two right-hand neighbours to sorting order 1
 * and keeps swipe lines at order 1 every frame. A coroutine polls each frame for
 * FlyingSushi-tagged objects. Once some have appeared and then all are gone, it unlocks the board
 * and advances to the next page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialPart_12 : TutorialPage {
	public Text skipButtonText;
	private bool sushiSetToFly;
	public GameObject fingerPointer;
	public override void showPage()
	{
		canClose = true;
		this.gameObject.SetActive(true);
		if (onShowPageFunc != null) { onShowPageFunc(this); }
		for (int x = 0; x < gm.boardWidth; x++)
		{
			for (int y = 0; y < gm.boardHeight; y++)
			{
				gm.board [x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = true;

				if (x == 2 && y == 3)
				{
					// The pointer keeps its own z, so only its x and y follow the piece.
					Vector3 tempPos = new Vector3(gm.board [x, y].piece.thisPiece.transform.position.x, gm.board [x, y].piece.thisPiece.transform.position.y, fingerPointer.transform.position.z);
					fingerPointer.transform.position = tempPos;
					fingerPointer.transform.Find ("PosOff/Pointer").GetComponent<SpriteRenderer> ().sortingOrder = 1;
					gm.board [x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = false;
					gm.board[x,y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
				}

				if (x == 3 && y == 3)
				{
					gm.board[x,y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
				}

				if (x == 4 && y == 3)
				{
					gm.board[x,y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 1;
				}
			}
		}
		StartCoroutine (CheckSwipedAndFlyingSushi());
	}

	/// <summary>
	/// Unity skips Update while this page object is inactive, so swipe lines are only forced to
	/// order 1 while the page is shown.
	/// </summary>
	void Update()
	{
		foreach( GameObject go in GameObject.FindGameObjectsWithTag("SwipeLine"))
		{
			if(go.GetComponent<SpriteRenderer>().sortingOrder != 1)
			{
				go.GetComponent<SpriteRenderer>().sortingOrder = 1;
			}
		}
	}

	IEnumerator CheckSwipedAndFlyingSushi()
	{
		while(true)
		{
			if(GameObject.FindGameObjectsWithTag ("FlyingSushi").Length == 0)
			{
				yield return null;
			}
			else
			{
				sushiSetToFly = true;
				yield return null;
			}
			// sushiSetToFly stays true once set, so the loop ends on the first check after the
			// last flying sushi disappears. Frames with none before any appear just keep waiting.
			if(sushiSetToFly && GameObject.FindGameObjectsWithTag ("FlyingSushi").Length == 0)
			{
				break;
			}
		}
		toNextPage ();
	}

	public override void closePage()
	{
		if(canClose)
		{
			canClose = false;
			this.gameObject.SetActive(false);
			if (onHidePageFunc != null) { onHidePageFunc(this); }
		}
	}

	public void toNextPage()
	{
		for (int x = 0; x < gm.boardWidth; x++)
		{
			for (int y = 0; y < gm.boardHeight; y++)
			{
				gm.board [x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = false;
			}
		}
		TutorialManager.instance.closePrevOpenNextTutorialPage ();
	}

	public override void updateLocale ()
	{
		base.updateLocale ();
		skipButtonText.text = Language.Get ("SKIP");
	}
}
