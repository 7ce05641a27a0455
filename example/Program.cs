using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads GameScene and plays it, one typed line at a time (wait SECONDS, swipe
/// left|right|up|down, tap, key NAME, click LABEL, screen, quit). The save folder may be given.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0) Application.persistentDataPath = args[0];
		GameScene.Register();
		Engine.LoadScene(GameScene.Name);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			try
			{
				if (Run(words[0], argument)) return;
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException)
			{
				Console.WriteLine("cannot " + line + ": " + e.Message);
			}
		}
		Engine.Quit();
	}

	/// <summary>True once the player quits.</summary>
	static bool Run(string command, string argument)
	{
		switch (command)
		{
			case "wait": Engine.Wait(float.Parse(argument, CultureInfo.InvariantCulture)); break;
			case "swipe": Engine.Swipe(argument); break;
			case "tap": Engine.DoubleTap(); break;
			case "key": Engine.Key(argument); break;
			case "click":
				if (!Engine.Click(argument)) Console.WriteLine("no button " + argument + " on screen");
				break;
			case "screen":
				foreach (string shown in Engine.Screen()) Console.WriteLine(shown);
				Console.WriteLine();
				break;
			case "quit":
				Engine.Quit();
				return true;
			case "":
				break;
			default:
				Console.WriteLine("unknown: " + command);
				break;
		}
		return false;
	}
}
