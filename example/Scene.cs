/*
 * Builds the soundboard's scene by hand. Each script gets its own GameObject, its textures and
 * prefabs are wired in, and Start then runs once on every script in the order they were added.
 * After that, Frame and Wait step the scene: each frame sets this frame's touch and keys, then
 * calls Update on each enabled script. Show reads the shared static scene list back as text, one
 * line per visible texture and one per playing clip.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Loads the soundboard's scene as the scene file would, calls Start on each script, and steps frames.
public class Scene
{
	public BackgroungGUI background;
	public ExitButton exit;
	public ItemsTableGUI table;
	public RateMePlease rate;
	public infGUI info;
	/// <summary>
	/// Set by the Application.quitting handler added below, and read by the caller to stop
	/// stepping.
	/// </summary>
	public bool quit;

	/// <summary>
	/// Kept in Add order, which is also the order Start and Update are called in.
	/// </summary>
	private List<MonoBehaviour> scripts = new List<MonoBehaviour>();

	public Scene (){
		// The scene list is static, so it is emptied here to keep objects from an earlier Scene
		// out of Show.
		GameObject.scene.Clear();
		Screen.width = 480;
		Screen.height = 800;
		// At 1/40 s a frame, Wait(40) is one second of scene time.
		Time.deltaTime = 1/40f;
		// No finger and no key before the first frame.
		Frame();
		Application.quitting += () => quit = true;

		background = Add<BackgroungGUI>();
		background.background = Place("background");
		exit = Add<ExitButton>();

		table = Add<ItemsTableGUI>();
		table.logo = Place("logo");
		table.itemGUIGO = Prefab("item");
		table.soundGUIGO = Prefab("sound");
		// Only the sound prefab gets an AudioSource, so copies made from it can play a clip.
		table.soundGUIGO.AddComponent<AudioSource>();
		table.colorStart = new Color(1, 1, 1, 1);
		table.colorTouch = new Color(1, 0.8f, 0.2f, 1);
		List<Texture> soundTexture = new List<Texture>();
		List<AudioClip> audioSounds = new List<AudioClip>();
		List<int> soundsItemNum = new List<int>();
		table.itemTexture = new Texture[10];
		for (int item = 1; item <= 10; item++){
			table.itemTexture[item - 1] = new Texture("item" + item);
			// One to three sounds an item.
			for (int k = 0; k <= item % 3; k++){
				// Item 1 gets sounds 1 and 2, item 2 gets sounds 3 to 5, and item 3 gets sound 6,
				// giving 20 sounds over the ten items. soundsItemNum holds each sound's item
				// number at that sound's index.
				soundTexture.Add(new Texture("sound" + (soundTexture.Count + 1)));
				audioSounds.Add(new AudioClip("clip" + (audioSounds.Count + 1)));
				soundsItemNum.Add(item);
			}
		}
		table.soundTexture = soundTexture.ToArray();
		table.audioSounds = audioSounds.ToArray();
		table.soundsItemNum = soundsItemNum.ToArray();

		rate = Add<RateMePlease>();
		rate.generalMessage = Prompt("message");
		rate.yes = Prompt("yes");
		rate.no = Prompt("no");
		rate.never = Prompt("never");
		rate.runAppValue = 3;

		info = Add<infGUI>();
		info.itexture = Place("info");

		// Start runs only after every script exists and has its fields set.
		foreach (MonoBehaviour script in scripts)
			Call(script, "Start");
	}

	private T Add<T> () where T : MonoBehaviour, new(){
		// The GameObject is named after the script's type, and making it puts it in the scene
		// list.
		T script = new GameObject(typeof(T).Name).AddComponent<T>();
		scripts.Add(script);
		return script;
	}

	private GUITexture Place (string name){
		GameObject placed = new GameObject(name);
		// Anchored at the viewport centre with a zero pixelInset, so on 480×800 the rect is 240,
		// 400 with no size until a script sets the inset.
		placed.transform.position = new Vector3(0.5f, 0.5f, 0);
		GUITexture texture = placed.AddComponent<GUITexture>();
		texture.texture = new Texture(name);
		return texture;
	}

	private GUITexture Prompt (string name){
		GUITexture prompt = Place(name);
		// On this screen the inset is 0, 0, 480, 80: a full-width strip a tenth of the screen
		// high, hidden until a script enables it.
		prompt.pixelInset = new Rect(0, 0, Screen.width, Screen.height/10);
		prompt.enabled = false;
		return prompt;
	}

	private GameObject Prefab (string name){
		GameObject prefab = new GameObject(name);
		prefab.AddComponent<GUITexture>();
		// Taken out of the scene list so Show never lists the prefab itself. Copies of it join the
		// list, since the GameObject constructor adds them.
		GameObject.scene.Remove(prefab);
		return prefab;
	}

	private static void Call (MonoBehaviour script, string message){
		// GetMethod(string) finds only public methods, and a script without the named method is
		// skipped.
		System.Reflection.MethodInfo method = script.GetType().GetMethod(message);
		if (method != null)
			method.Invoke(script, null);
	}

	// One frame: at most one finger in that phase at screen pixel x, y, and Escape held or not.
	public void Frame (TouchPhase? phase = null, float x = 0, float y = 0, bool escape = false){
		// The touch and keys are replaced every frame, so a touch lasts exactly one frame.
		Input.touches = phase == null ? new Touch[0] : new Touch[]{ new Touch { phase = phase.Value, position = new Vector2(x, y) } };
		Input.keys = escape ? new KeyCode[]{ KeyCode.Escape } : new KeyCode[0];
		// A disabled script gets no Update, though its Start has already run.
		foreach (MonoBehaviour script in scripts)
			if (script.enabled)
				Call(script, "Update");
	}

	public void Wait (int frames){
		for (int frame = 0; frame < frames; frame++)
			Frame();
	}

	// A line for each enabled GUITexture: its texture, its rectangle on the screen and its colour; then each clip that plays.
	public string Show (){
		List<string> lines = new List<string>();
		// Objects are walked in scene order and then component order, so texture lines follow the
		// order things were made, and playing clips come after all the textures.
		List<Component> components = GameObject.scene.SelectMany(placed => placed.components).ToList();
		foreach (GUITexture texture in components.OfType<GUITexture>().Where(texture => texture.enabled)){
			Rect rect = texture.GetScreenRect();
			Color color = texture.color;
			// Colour channels print with at most two decimals, so 0.8 prints as 0.8 and 1 as 1.
			lines.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5:0.##} {6:0.##} {7:0.##} {8:0.##}", texture.texture.name,
				Pixels(rect.x), Pixels(rect.y), Pixels(rect.width), Pixels(rect.height), color.r, color.g, color.b, color.a));
		}
		foreach (AudioSource source in components.OfType<AudioSource>().Where(source => source.isPlaying))
			lines.Add("playing " + source.clip.name);
		return string.Join("\n", lines);
	}

	private static int Pixels (float value){
		// Math.Round rounds halves to even: 2.5 gives 2 and 3.5 gives 4.
		return (int)System.Math.Round(value);
	}
}
