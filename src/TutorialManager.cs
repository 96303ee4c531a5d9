/*
 * Steps through an ordered list of tutorial pages by index and keeps a single instance across
 * scene loads. init records the board's original match minimums and turns the tutorial on only
 * when the saved tutorial state is 0. It then initialises every page and shows the one at index 0.
 * Pages call back to close the current page and advance tSProgress: at once, after a delay, by a
 * count, or to a chosen index on skip. Skipping restores the recorded minimums and unlocks the
 * board, and disableTutorial saves state 1 and hides the manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour {
	private JSFGameManager gm { get { return JSFUtils.gm; } }
	/// <summary>
	/// These three originals are captured in init so skipButtonPressed can put them back.
	/// </summary>
	[HideInInspector] public int oChainMin;
	[HideInInspector] public int oVerMin;
	[HideInInspector] public int oHorMin;
	[HideInInspector] public bool isSkipped;
	public bool tutorialActive = false;
	/// <summary>
	/// This is the index into tPList of the current page; a value equal to tPList.Count means every
	/// page has been passed.
	/// </summary>
	public int tSProgress = 0;
	public List<TutorialPage> tPList;
	public GameObject pieceManagerRef;
	private static TutorialManager _instance;
	private void Awake()
	{
		// The first instance to wake claims the singleton and survives scene loads; later
		// instances are left as they are.
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad (this);
		}
	}

	public static TutorialManager instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType<TutorialManager>();
				//tells unity not to destroy game object
				if(_instance != null)
				{
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
			return _instance;
		}
	}

	public void init()
	{
		isSkipped = false;
		oChainMin = gm.minSwipeMatch;
		oVerMin = pieceManagerRef.GetComponent<JSFVerticalPiece>().minChainAppear;
		oHorMin = pieceManagerRef.GetComponent<JSFHorizontalPiece>().minChainAppear;
		tutorialActive = false;
		tSProgress = 0;
		if(GameState.instance.me.getTutorialState() == 0)
		{
			tutorialActive = true;
		}
		foreach(TutorialPage tp in tPList)
		{
			tp.init ();
		}
		openNextTutorialPage();
	}

	public void closePrevOpenNextTutorialPage()
	{
		if(tutorialActive)
		{
			Debug.Log ("tutorial progress:"+tSProgress);
			tPList[tSProgress].closePage();
			tSProgress += 1;
			if(tSProgress != tPList.Count)
			{
				tPList[tSProgress].showPage();
			}
		}
	}

	public void closePrevOpenNextTutorialPageWithDelay(float delayTimer)
	{
		// An earlier delayed advance that is still waiting is cancelled after its index step but
		// before it shows its page.
		StopAllCoroutines ();
		StartCoroutine (closeAndOpenWithDelay (delayTimer));
	}

	IEnumerator closeAndOpenWithDelay(float delayTimer)
	{
		if(tutorialActive)
		{
			Debug.Log ("tutorial progress:"+tSProgress);
			tPList[tSProgress].closePage();
			tSProgress += 1;

			yield return new WaitForSeconds(delayTimer);
			if(tSProgress != tPList.Count)
			{
				tPList[tSProgress].showPage();
			}
		}
	}

	//use this for popup skip tutorial messages
	public void skipButtonPressed(int toSkipIndex)
	{
		if(tutorialActive)
		{
			//unlock board
			for (int x = 0; x < gm.boardWidth; x++)
			{
				for (int y = 0; y < gm.boardHeight; y++)
				{
					// Every piece is unlocked and returned to sorting order 0, undoing the locks
					// and raised pieces set by the in-game pages.
					gm.board [x, y].piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls = false;
					gm.board[x,y].piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder = 0;

				}
			}
			isSkipped = true;
			gm.minSwipeMatch = oChainMin;
			pieceManagerRef.GetComponent<JSFVerticalPiece>().minChainAppear = oVerMin;
			pieceManagerRef.GetComponent<JSFHorizontalPiece>().minChainAppear = oHorMin;
			tPList[tSProgress].closePage();
			// The page at toSkipIndex is then closed and the index moves one past it, so 13 leaves
			// progress at 14 and nothing is shown here.
			tSProgress = toSkipIndex;
			closePrevTutorialPage();
		}
	}

	public void skipByPages(int pagesToSkip)
	{
		if(tutorialActive)
		{
			Debug.Log ("tutorial progress:"+tSProgress);
			tPList[tSProgress].closePage();
			tSProgress += pagesToSkip;
			if(tSProgress != tPList.Count)
			{
				tPList[tSProgress].showPage();
			}
		}
	}

	public void closePrevTutorialPage()
	{
		if(tutorialActive)
		{
			Debug.Log("tutorial progress:"+tSProgress);
			tPList [tSProgress].closePage ();
			tSProgress += 1;
		}
	}

	public void openNextTutorialPage()
	{
		if(tutorialActive)
		{
			Debug.Log("tutorial progress:"+tSProgress);
			if(tSProgress != tPList.Count)
			{
				tPList[tSProgress].showPage();
			}
		}
	}

	public void disableTutorial()
	{
		// Writing 1 stops init from activating the tutorial next time, since init only does so on
		// state 0.
		tutorialActive = false;
		this.gameObject.SetActive(false);
		GameState.instance.me.setTutorial (1);
	}

}
