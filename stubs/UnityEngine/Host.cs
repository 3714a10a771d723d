// Stands in for the Unity engine's frame, screen, input, application and saved prefs, with no drawing and no sound.
// The host sets the screen size, the frame time, and each frame's touches and held keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width, height;
	}

	public enum TouchPhase { Began, Moved, Ended }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static KeyCode[] keys = new KeyCode[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index){
			return touches[index];
		}

		public static bool GetKey (KeyCode key){
			return keys.Contains(key);
		}
	}

	public static class Application
	{
		public static event Action quitting;

		public static void Quit (){
			if (quitting != null)
				quitting();
		}
	}

	// Kept as key=value lines in a small text file that outlives the run.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, int> Read (){
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path)){
					int at = line.LastIndexOf('=');
					prefs[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
				}
			return prefs;
		}

		public static bool HasKey (string key){
			return Read().ContainsKey(key);
		}

		public static int GetInt (string key){
			int value;
			Read().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt (string key, int value){
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(pref => pref.Key + "=" + pref.Value));
		}

		public static void DeleteAll (){
			File.Delete(path);
		}
	}
}
