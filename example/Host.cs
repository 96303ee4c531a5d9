/*
 * The host's part of the start: what the engine's player would do around the game's two levels.
 * It reads the player's commands, steps the engine stand-in and prints the screen as plain text
 * (the renderer's stand-in).
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>Reads the settings, registers the game's level, builds the preloader level and lets it load.</summary>
	public static void Start()
	{
		Engine.Reset();
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		NetworkManager.AppUrl = string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080/api/" : url;
		string seed = Environment.GetEnvironmentVariable("GAME_SEED");
		if (!string.IsNullOrEmpty(seed))
			UnityEngine.Random.InitState(int.Parse(seed));
		Engine.RegisterLevel("SushiSmash", Level.Build);
		Level.BuildPreloader();
		Wait(3f);
	}

	/// <summary>Runs one command line and returns the screen after it, or null for quit.</summary>
	public static string Do(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return Screen();
		string arg = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
		case "tap":
			Tap(arg);
			break;
		case "swipe":
			Swipe(words.Skip(1));
			break;
		case "key":
			Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
			break;
		case "calbevia":
			// the person in the partner's window signs in or closes it
			if (arg == "login")
				Calbevia.Instance.Login();
			else if (arg == "close")
				Calbevia.Instance.Close();
			break;
		case "wait":
			Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
			return Screen();
		case "screen":
			return Screen();
		case "quit":
			return null;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			return Screen();
		}
		Wait(1f);
		return Screen();
	}

	/// <summary>Lets game time pass, and waits for the replies of outstanding requests.</summary>
	public static void Wait(float seconds)
	{
		Engine.Run(seconds);
		Stopwatch watch = Stopwatch.StartNew();
		while (Engine.Pending > 0 && watch.Elapsed.TotalSeconds < 60)
		{
			System.Threading.Thread.Sleep(5);
			Engine.Step(0f);
		}
		Engine.Run(0.5f);
	}

	/// <summary>
	/// Taps the topmost active button of that name that a finger can reach: on the top menu or the
	/// tutorial's page when menus are open, nothing while the blocker covers everything.
	/// </summary>
	public static void Tap(string name)
	{
		List<Menu> open = OpenMenus();
		IEnumerable<GameObject> reachable = MenuManager.instance.isHidingAll ? new GameObject[0]
			: open.Count > 0 ? Engine.AllObjects().Where(o => Under(o.transform, open.Last().transform) || Under(o.transform, TutorialManager.instance.transform))
			: Engine.AllObjects();
		Button button = reachable.Where(o => o.activeInHierarchy && o.name == name)
			.Select(o => o.GetComponent<Button>()).LastOrDefault(b => b != null);
		if (button == null)
			Console.WriteLine("no button " + name);
		else if (button.interactable)
			button.onClick.Invoke();
	}

	static void Swipe(IEnumerable<string> cells)
	{
		List<JSFBoard> chain = new List<JSFBoard>();
		foreach (string cell in cells)
		{
			string[] xy = cell.Split(',');
			chain.Add(JSFUtils.gm.board[int.Parse(xy[0]), int.Parse(xy[1])]);
		}
		JSFUtils.gm.swipe(chain);
	}

	/// <summary>The scene, the open menus, and every text and button shown on them.</summary>
	public static string Screen()
	{
		GameState game = GameState.instance;
		MenuManager menus = MenuManager.instance;
		List<Menu> open = OpenMenus();
		StringBuilder screen = new StringBuilder();
		screen.Append("scene: ").Append(game != null && game.currentScene != null ? game.currentScene.sceneName : "-");
		screen.Append(" | menus: ").AppendLine(string.Join(" > ", open.Select(m => m.name)));
		if (game != null && game.currentScene != null)
		{
			Print(game.currentScene.scenePanel, 0, screen);
			Print(game.currentScene.uiPanel, 0, screen);
		}
		if (game != null && game.currentScene == game.gameScene && game.gameScene.scenePanel.activeInHierarchy)
			PrintBoard(screen);
		if (menus != null)
		{
			Print(menus.coinPanel.gameObject, -1, screen);
			Print(menus.diamondPanel.gameObject, -1, screen);
			Print(menus.energyPanel.gameObject, -1, screen);
			Print(menus.blocker.gameObject, -1, screen);
		}
		foreach (Menu menu in open)
			Print(menu.gameObject, -1, screen);
		if (TutorialManager.instance != null)
			foreach (TutorialPage page in TutorialManager.instance.tPList)
				Print(page.gameObject, -1, screen);
		return screen.ToString();
	}

	/// <summary>
	/// The board as the player sees it: a digit is a piece's colour, followed by a letter on a special
	/// piece (its kind's initial), the tutorial's finger (>) and the cells it lights (*) before them;
	/// then the moves left and the seated customers.
	/// </summary>
	static void PrintBoard(StringBuilder screen)
	{
		JSFGameManager gm = JSFUtils.gm;
		Transform finger = TutorialManager.instance.tPList.Select(p => p.transform.Find("fingerPointer"))
			.FirstOrDefault(f => f != null && f.gameObject.activeInHierarchy);
		screen.AppendLine("board (swipe X,Y; y up):");
		for (int y = gm.boardHeight - 1; y >= 0; y--)
		{
			StringBuilder row = new StringBuilder("  " + y + " |");
			for (int x = 0; x < gm.boardWidth; x++)
			{
				JSFBoard cell = gm.board[x, y];
				bool lit = finger != null && cell.isFilled && cell.piece.thisPiece.GetComponent<SpriteRenderer>().sortingOrder == 1;
				bool pointed = finger != null && cell.isFilled && cell.piece.position.x == finger.position.x && cell.piece.position.y == finger.position.y;
				row.Append(pointed ? '>' : lit ? '*' : ' ').Append(!cell.isFilled ? ". " : cell.colour + (cell.pd.isSpecial ? cell.pd.GetType().Name.Substring(3, 1) : " "));
			}
			screen.AppendLine(row.ToString().TrimEnd());
		}
		if (finger != null)
			screen.AppendLine("  (the tutorial's swipe: from > through the * cells)");
		screen.AppendLine("     " + string.Concat(Enumerable.Range(0, gm.boardWidth).Select(x => " " + x + " ")).TrimEnd());
		screen.AppendLine("moves left: " + (gm.GetComponent<JSFWinningConditions>().allowedMoves - gm.moves));
		for (int i = 0; i < 4; i++)
		{
			GameObject seat = GameObject.FindGameObjectWithTag("cPlaceHolder" + i);
			Transform customer = seat.transform.Find("Customer(Clone)");
			NormalCustomerClass c = customer == null ? null : customer.GetComponent<NormalCustomerClass>();
			screen.Append(seat.name).Append(": ").Append(c == null ? "-" : c.cust_Display_Name + " " + Math.Max(0, c.life) + "/" + c.maxLife)
				.AppendLine(seat.GetComponent<targetScript>().targetted ? " (target)" : "");
		}
	}

	static bool Under(Transform t, Transform root)
	{
		return t != null && (t == root || Under(t.parent, root));
	}

	static List<Menu> OpenMenus()
	{
		return Engine.AllObjects().Where(o => o.activeInHierarchy && o.GetComponent<Menu>() != null)
			.Select(o => o.GetComponent<Menu>()).ToList();
	}

	static void Print(GameObject obj, int depth, StringBuilder screen)
	{
		if (obj == null || !obj.activeInHierarchy)
			return;
		Text text = obj.GetComponent<Text>();
		Button button = obj.GetComponent<Button>();
		Image image = obj.GetComponent<Image>();
		RawImage raw = obj.GetComponent<RawImage>();
		if (depth < 0)
			screen.AppendLine(obj.name + ":");
		else if (button != null)
			screen.Append(' ', depth * 2).Append('[').Append(obj.name).Append(']').AppendLine(button.interactable ? "" : " (off)");
		else if (text != null && !string.IsNullOrEmpty(text.text))
			screen.Append(' ', depth * 2).Append(obj.name).Append(": ").AppendLine(text.text);
		else if (image != null && image.sprite != null || raw != null)
			screen.Append(' ', depth * 2).Append(obj.name).Append(": (picture").Append(raw == null ? " " + image.sprite.name : raw.texture != null ? " " + raw.texture.name : "").AppendLine(")");
		for (int i = 0; i < obj.transform.childCount; i++)
			Print(obj.transform.GetChild(i).gameObject, Math.Max(depth, 0) + 1, screen);
	}
}
