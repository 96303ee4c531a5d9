using System;

/// <summary>
/// The start: one command a line from standard input (tap NAME, swipe X,Y X,Y …, key Escape,
/// wait SECONDS, screen, quit); the screen is printed after each.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Host.Start();
		Console.Write(Host.Screen());
		string line;
		while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string screen = Host.Do(line);
			if (screen == null)
				break;
			Console.Write(screen);
		}
	}
}
