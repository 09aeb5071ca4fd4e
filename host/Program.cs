// The host: builds the scene, then runs the typed commands from standard input, or from the file named on the command line.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		// This is set before the scene is built and loaded, so every preference read and write
		// uses this file.
		UnityEngine.PlayerPrefs.path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "drones-playerprefs.txt");
		Scene scene = Scene.Build();
		Commands commands = new Commands(scene);
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			foreach (string output in commands.Run(line))
				Console.WriteLine(output);
			// The output of quit is printed first; no line after it is read.
			if (line.Trim() == "quit")
				break;
		}
		return 0;
	}
}
