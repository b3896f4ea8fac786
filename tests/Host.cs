using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the start program's levels on a fresh phone and keeps what the game prints.
public static class Host
{
	public static StringWriter output;

	public static void Menu()
	{
		output = new StringWriter();
		Console.SetOut(output);
		CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en");
		Program.Start();
		Engine.Frames(5);
	}

	// The menu, then the game level for a player who has seen the tutorial.
	public static void Game(string player = "Ana")
	{
		Menu();
		PlayerPrefs.SetInt("TUTORIAL_" + player, 1);
		PlayersManager.manager.currentPlayer = player;
		Engine.LoadLevel(1);
		Engine.Frame();
	}

	public static string Run(params string[] commands)
	{
		string printed = "";
		foreach (string command in commands)
			printed += Program.Run(command);
		return printed;
	}
}
