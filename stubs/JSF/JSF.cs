// Stand-in for the match-3 framework (JSF): a plain board of coloured pieces,
// played by swiping chains of adjacent pieces of one colour.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum JSFGameState { Playing, GameOver }

public static class JSFUtils {
	public static JSFGameManager gm;
}

public class JSFPiece {
	public GameObject thisPiece;
	public Vector3 position { get { return thisPiece.transform.position; } }
}

public class JSFBoard {
	public int x, y, colour;
	public JSFPiece piece;
	public JSFPieceDefinition pd;
	public bool isFilled { get { return piece != null; } }

	// The piece keeps its own colour; the int is there for callers.
	public void convertToSpecialNoDestroy(JSFPieceDefinition def, int colour) {
		pd = def;
	}
}

public class JSFPieceTracker : MonoBehaviour {
	public bool lockAllControls;
}

// A normal piece's definition is a plain JSFPieceDefinition (isSpecial false, clears nothing more).
public class JSFPieceDefinition : MonoBehaviour {
	public bool isSpecial;
	public int minChainAppear;

	// Adds to cleared the cells this special clears when it fires at cell.
	public virtual void clearFrom(JSFGameManager gm, JSFBoard cell, List<JSFBoard> cleared) {
	}

	protected static void add(JSFGameManager gm, int x, int y, List<JSFBoard> cleared) {
		if (x < 0 || y < 0 || x >= gm.boardWidth || y >= gm.boardHeight) return;
		JSFBoard c = gm.board[x, y];
		if (c.isFilled && !cleared.Contains(c)) cleared.Add(c);
	}

	protected static void addColour(JSFGameManager gm, int colour, List<JSFBoard> cleared) {
		for (int x = 0; x < gm.boardWidth; x++)
			for (int y = 0; y < gm.boardHeight; y++)
				if (gm.board[x, y].colour == colour) add(gm, x, y, cleared);
	}
}

public class JSFVerticalPiece : JSFPieceDefinition {
	public JSFVerticalPiece() { isSpecial = true; minChainAppear = 5; }
	public override void clearFrom(JSFGameManager gm, JSFBoard cell, List<JSFBoard> cleared) {
		for (int y = 0; y < gm.boardHeight; y++) add(gm, cell.x, y, cleared);
	}
}

public class JSFHorizontalPiece : JSFPieceDefinition {
	public JSFHorizontalPiece() { isSpecial = true; minChainAppear = 6; }
	public override void clearFrom(JSFGameManager gm, JSFBoard cell, List<JSFBoard> cleared) {
		for (int x = 0; x < gm.boardWidth; x++) add(gm, x, cell.y, cleared);
	}
}

public class JSFBombPiece : JSFPieceDefinition {
	public JSFBombPiece() { isSpecial = true; minChainAppear = 7; }
	public override void clearFrom(JSFGameManager gm, JSFBoard cell, List<JSFBoard> cleared) {
		for (int x = cell.x - 1; x <= cell.x + 1; x++)
			for (int y = cell.y - 1; y <= cell.y + 1; y++) add(gm, x, y, cleared);
	}
}

public class JSFRainbowPiece : JSFPieceDefinition {
	public JSFRainbowPiece() { isSpecial = true; minChainAppear = 8; }
	public override void clearFrom(JSFGameManager gm, JSFBoard cell, List<JSFBoard> cleared) {
		addColour(gm, cell.colour, cleared);
	}
}

public class JSFSpecialFive : JSFPieceDefinition {
	public JSFSpecialFive() { isSpecial = true; minChainAppear = 9; }
	public override void clearFrom(JSFGameManager gm, JSFBoard cell, List<JSFBoard> cleared) {
		addColour(gm, cell.colour, cleared);
	}
}

public class JSFWinningConditions : MonoBehaviour {
	public int allowedMoves = 20;
	public bool isGameOver;
	public Action onGameOverFunc;

	// A random filled cell whose piece is not special (null if there is none).
	public JSFBoard getRandomBoard() {
		List<JSFBoard> cells = new List<JSFBoard>();
		foreach (JSFBoard c in GetComponent<JSFGameManager>().board) {
			if (c.isFilled && !c.pd.isSpecial) cells.Add(c);
		}
		return cells.Count == 0 ? null : cells[UnityEngine.Random.Range(0, cells.Count)];
	}
}

public class JSFGameManager : MonoBehaviour {
	const int COLOURS = 5;

	public int boardWidth = 7;
	public int boardHeight = 7;
	public JSFBoard[,] board;
	public int minSwipeMatch = 3;
	public bool canMove = true;
	public bool isPauseGame;
	public int moves;
	public JSFGameState gameState;
	public GameObject powerOrbEffect;
	public GameObject stmPlaceHolder;
	// every cell the swipe clears (the chain's first, then what its specials clear) and the chain's length
	public Action<List<JSFBoard>, int> onChainMatched;

	JSFPieceDefinition normalPiece;

	void Awake() {
		JSFUtils.gm = this;
		normalPiece = gameObject.AddComponent<JSFPieceDefinition>();
	}

	public void newGame() {
		if (board != null) {
			foreach (JSFBoard c in board) {
				if (c.isFilled) Destroy(c.piece.thisPiece);
			}
		}
		board = new JSFBoard[boardWidth, boardHeight];
		for (int x = 0; x < boardWidth; x++) {
			for (int y = 0; y < boardHeight; y++) {
				board[x, y] = new JSFBoard();
				board[x, y].x = x;
				board[x, y].y = y;
				fill(board[x, y]);
			}
		}
		moves = 0;
		gameState = JSFGameState.Playing;
		isPauseGame = false;
		canMove = true;
		GetComponent<JSFWinningConditions>().isGameOver = false;
	}

	void fill(JSFBoard c) {
		c.colour = UnityEngine.Random.Range(0, COLOURS);
		c.pd = normalPiece;
		GameObject go = new GameObject("Piece");
		go.transform.SetParent(transform, false);
		go.transform.localPosition = new Vector3(c.x, c.y, 0);
		go.AddComponent<JSFPieceTracker>();
		go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Pieces/piece" + c.colour);
		c.piece = new JSFPiece();
		c.piece.thisPiece = go;
	}

	// Plays a chain of cells of one colour, which a rainbow piece joins whatever its own; false (and
	// nothing changes) when the chain is not a valid move.
	public bool swipe(List<JSFBoard> chain) {
		JSFWinningConditions wc = GetComponent<JSFWinningConditions>();
		if (gameState != JSFGameState.Playing || isPauseGame || !canMove || wc.isGameOver || chain.Count < minSwipeMatch) return false;
		JSFBoard coloured = chain.Find(c => c.isFilled && !(c.pd is JSFRainbowPiece)) ?? chain[0];
		for (int i = 0; i < chain.Count; i++) {
			JSFBoard c = chain[i];
			if (!c.isFilled || c.colour != coloured.colour && !(c.pd is JSFRainbowPiece) || chain.IndexOf(c) != i) return false;
			if (i == 0 && c.piece.thisPiece.GetComponent<JSFPieceTracker>().lockAllControls) return false;
			if (i > 0 && (Math.Abs(c.x - chain[i - 1].x) > 1 || Math.Abs(c.y - chain[i - 1].y) > 1)) return false;
		}

		moves++;
		foreach (JSFBoard c in chain) c.colour = coloured.colour;	// a rainbow takes the chain's colour

		// The special the chain makes: the one with the largest threshold the chain reaches, unless the
		// lowest threshold is set below the shortest swipe (as a lesson does): that one comes with every chain.
		Transform pm = transform.Find("PiecesManager");
		JSFPieceDefinition[] specials = { pm.GetComponent<JSFVerticalPiece>(), pm.GetComponent<JSFHorizontalPiece>(),
			pm.GetComponent<JSFBombPiece>(), pm.GetComponent<JSFRainbowPiece>(), pm.GetComponent<JSFSpecialFive>() };
		JSFPieceDefinition made = null, lowest = specials[0];
		foreach (JSFPieceDefinition d in specials) {
			if (d.minChainAppear < lowest.minChainAppear) lowest = d;
			if (chain.Count >= d.minChainAppear && (made == null || d.minChainAppear > made.minChainAppear)) made = d;
		}
		if (lowest.minChainAppear < minSwipeMatch) made = lowest;

		// The chain, plus what each special in it (and in what it clears) clears.
		List<JSFBoard> cleared = new List<JSFBoard>(chain);
		for (int i = 0; i < cleared.Count; i++) {
			if (!cleared[i].pd.isSpecial) continue;
			GameObject anim = new GameObject("PuzzlePowerAnimation");
			anim.tag = "PuzzlePowerAnimation";
			anim.transform.SetParent(transform, false);
			StartCoroutine(destroyLater(anim));
			cleared[i].pd.clearFrom(this, cleared[i], cleared);
		}
		if (onChainMatched != null) onChainMatched(cleared, chain.Count);

		JSFBoard last = chain[chain.Count - 1];
		foreach (JSFBoard c in cleared) {
			if (made != null && c == last) continue;
			Destroy(c.piece.thisPiece);
			c.piece = null;
		}
		if (made != null) last.pd = made;

		foreach (JSFBoard c in board) {
			if (!c.isFilled) fill(c);
		}

		if (moves >= wc.allowedMoves) {
			wc.isGameOver = true;
			if (wc.onGameOverFunc != null) wc.onGameOverFunc();
		}
		return true;
	}

	IEnumerator destroyLater(GameObject go) {
		yield return new WaitForSeconds(0.5f);
		Destroy(go);
	}
}
