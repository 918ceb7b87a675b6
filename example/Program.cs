// Starts the game on the engine stand-in: dotnet run --project example -- [SCENE]. Reads the
// player's input from standard input, a command a line (see the README).
using System;
using System.Globalization;
using UnityEngine;

SceneLoader loader = new SceneLoader();
try
{
	loader.Load(args.Length > 0 ? args[0] : "Menu");
}
catch (ArgumentException e)
{
	Console.WriteLine($"error: {e.Message}");
	return 1;
}
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try
	{
		switch (words.Length == 0 ? "" : words[0])
		{
			case "":
				break;
			case "call":
				loader.Call(words[1], words.Length > 2 ? words[2] : null);
				break;
			case "mouse" when words.Length > 2:
				loader.Point(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				break;
			case "mouse":
				loader.Point(words[1]);
				break;
			case "key":
				Input.PressKey(Enum.Parse<KeyCode>(words[1]));
				break;
			case "wait":
				loader.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				Console.Write(words.Length > 1 ? loader.Show(words[1]) : loader.Show());
				break;
			default:
				Console.WriteLine($"error: unknown command {words[0]}");
				break;
		}
	}
	catch (Exception e)
	{
		Console.WriteLine($"error: {e.Message}");
	}
}
return 0;
