// The example program: it does the engine's part for the game. It registers the two scenes (Scenes), loads
// scene 0, the splash, whose end loads scene 1, the main scene, and then reads typed commands from standard
// input, one a line, until "quit" or the end of the input (see Commands):
//   tap NAME          clicks the object (NAME or a path "a/b"; "@X,Y" is what lies at X,Y of the field)
//   drag NAME X Y     drags the object and drops it on what lies at X,Y in the field's coordinates
//   key escape        the back key
//   wait SECONDS      lets the game run that long
//   show NAME         the object's state and its children's
//   quit
// Time: the game runs only when a command lets it. Start runs one frame; tap, drag and key hand on the touch
// once every object switched on before it has run its Start, as on the engine, then run one frame of 1/30 s,
// so that it takes effect; wait runs frames of 1/30 s for the given time; show runs none.
// Lines that are empty or start with # are skipped. The game's own print lines go to standard output.
// Progress and settings are saved under ./save, or under the folder that SAVE_DIR names.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		EngineHost.Reset();
		string dir = Environment.GetEnvironmentVariable("SAVE_DIR");
		EngineHost.DataPath = string.IsNullOrEmpty(dir) ? Path.Combine(Directory.GetCurrentDirectory(), "save") : dir;
		Scenes.Register();
		EngineHost.Start();
		EngineHost.Frame(Commands.FrameTime);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			if (line == "quit") break;
			Commands.Run(line);
		}
		if (EngineHost.QuitRequested) Console.WriteLine("the game has quit");
	}
}
