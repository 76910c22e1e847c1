// The start: does Unity's part for the game's scripts. Reads the settings, loads titleScreen, then runs the typed
// commands (see README), one a line, with frames between them.
using System;
using System.IO;

public static class Program {
	public static void Main(string[] args) {
		Host.start(Settings.load(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json")));
		string line;
		while ((line = Console.ReadLine()) != null && Host.command(line)) {
		}
	}
}
