using System;
using UnityEngine;

/// <summary>
/// Does Unity's part: loads the scene, then runs frames of 1/60 s on the commands read from standard
/// input. Unity's -screen-width N -screen-height N arguments set the screen.
/// </summary>
public static class Program {

	public static void Main(string[] args) {
		int width = 1080;
		int height = 1920;
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "-screen-width") {
				width = int.Parse(args[i + 1]);
			} else if (args[i] == "-screen-height") {
				height = int.Parse(args[i + 1]);
			}
		}
		Commands commands = new Commands(Scene.load(width, height), Console.Out);
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null) {
			commands.execute(line);
		}
		if (!Engine.quitRequested) {
			Application.Quit();
		}
	}
}
