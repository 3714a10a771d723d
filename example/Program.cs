/*
 * Reads standard input one line at a time, until the input ends or the scene's quit flag is set.
 * Each line becomes one frame of the Scene, a run of empty frames, or a printout of what the scene
 * shows. A line that can't be parsed prints the command list instead.
 */
using System;
using System.Globalization;
using UnityEngine;

// Plays the Unity player's part: loads the scene, then steps frames as the commands typed on standard input say.
public static class Program
{
	const string Commands = "commands, one a line: began X Y | moved X Y | ended X Y (one frame, one finger at screen pixel X, Y) | escape | wait N | show";

	public static void Main (){
		Scene scene = new Scene();
		string line;
		// The Scene sets quit from the Application.quitting event, so a frame that quits stops the
		// loop before the next line is read.
		while (!scene.quit && (line = Console.ReadLine()) != null){
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float x = 0, y = 0;
			int frames;
			// Numbers are read with the invariant culture, so 12.5 parses the same on any machine.
			// Enum.Parse ignores case, so "began" gives TouchPhase.Began.
			if (words.Length == 3 && (words[0] == "began" || words[0] == "moved" || words[0] == "ended")
					&& float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
					&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
				scene.Frame(Enum.Parse<TouchPhase>(words[0], true), x, y);
			else if (words.Length == 1 && words[0] == "escape")
				scene.Frame(escape: true);
			else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out frames) && frames >= 0)
				scene.Wait(frames);
			else if (words.Length == 1 && words[0] == "show")
				Console.WriteLine(scene.Show());
			else
				Console.WriteLine(Commands);
		}
	}
}
