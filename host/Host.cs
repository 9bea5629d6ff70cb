// The example host: it does Unity's part for the menus (the screen, the scenes built as the editor
// would, the frames) and reads typed commands, one a line, that stand for a finger and for the
// game around the menus.
using System;
using System.Linq;
using UnityEngine;

public static class Host {
	
	public const string MainMenuLevel = "Main Menu";
	public const string GameLevel = "Game";
	public const string NewsHost = "news.example.com";
	static readonly AudioClip menuMusic = new AudioClip { name = "Menu Music" };
	
	public static void Main () {
		Start();
		// Lists every object that has a collider, with its screen point from Point, so a user
		// knows where to aim taps; options are listed too, though their colliders start off.
		foreach(GameObject o in Engine.objects.Where(o => o.collider)) {
			Console.WriteLine(o.name + " at " + Point(o));
		}
		string line;
		// Console.ReadLine gives null at the end of input, which ends the run; trimming keeps
		// leading or trailing spaces from adding empty words.
		while((line = Console.ReadLine()) != null) {
			Command(line.Trim());
		}
	}
	
	/// <summary>
	/// A new run on a 480x800 portrait screen, the main menu loaded and started.
	/// </summary>
	public static void Start () {
		// Quit destroys every root object, the ones kept across levels too, so a second Start (as
		// each test makes) begins with an empty scene.
		Engine.Quit();
		Screen.width = 480;
		Screen.height = 800;
		Screen.orientation = ScreenOrientation.Portrait;
		// Level and prefab builders run inside Engine.Build, which holds back Awake and OnEnable
		// until the builder returns, so the fields a builder sets on a menu are in place when
		// those run.
		Engine.levels[MainMenuLevel] = BuildMainMenu;
		Engine.levels[GameLevel] = () => NewCamera("Game Camera").AddComponent<Game>();
		Engine.prefabs["Pause Menu (Portrait)"] = BuildPauseMenu;
		Engine.prefabs["Pause Menu (Landscape)"] = BuildPauseMenu;
		Application.LoadLevel(MainMenuLevel);
		// LoadLevel only records the name: the first frame loads the level at its end, and the
		// second runs Start and then Update on the scripts it made.
		Frame();
		Frame();
	}
	
	public static void Command (string line) {
		string[] words = line.Split(' ');
		// Each word after the command becomes a float, and one that does not parse becomes 0: "tap
		// 240 x" gives n = {240, 0}, while too few numbers make n[i] throw.
		float[] n = words.Skip(1).Select(w => float.TryParse(w, out float f) ? f : 0).ToArray();
		switch(words[0]) {
		case "tap":
			Tap(new Vector2(n[0], n[1]));
			break;
		case "drag":
			Drag(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]));
			break;
		case "wait":
			Wait(n[0]);
			break;
		case "list":
			foreach(GameObject o in Engine.objects.Where(o => o.active)) {
				PackedSprite sprite = o.GetComponent<PackedSprite>();
				Console.WriteLine(o.name + " at " + Point(o) + " scale " + o.transform.localScale.x + " turn " + o.transform.localEulerAngles.z
					+ (o.collider ? " collider " + (o.collider.enabled ? "on" : "off") : "") + (sprite ? " sprite " + sprite.playing : ""));
			}
			break;
		case "alert":
			// Substring(6) drops "alert " and the rest splits on '|': "alert Rate|Like it?|Yes|No"
			// gives four parts and the two-button call, three parts give the one-button call, and
			// fewer throw.
			string[] parts = line.Substring(6).Split('|');
			System.Action<string> answered = label => Console.WriteLine("alert answered: " + label);
			if(parts.Length > 3) {
				PluginsController.ShowAlert(parts[0], parts[1], parts[2], parts[3], answered);
			} else {
				PluginsController.ShowAlert(parts[0], parts[1], parts[2], answered);
			}
			break;
		case "answer":
			EtceteraAndroidManager.Press(line.Substring(7));
			break;
		case "score":
			PluginsController.ReportScore(long.Parse(words[1]), words[2]);
			break;
		case "pause":
			// With the scale at 0 the scaled frame time is 0 until Game.Resumed sets it back to 1;
			// in the game level the first active camera is Game Camera, which carries Game, so
			// "Resumed" names that method.
			Time.timeScale = 0;
			PauseMenu.Show(Screen.orientation, "Resumed", Camera.main.gameObject);
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}
	
	/// <summary>
	/// Input.touches holds the given touches for this one frame only; a call with none clears them.
	/// </summary>
	public static void Frame (params Touch[] touches) {
		Input.touches = touches;
		Engine.Frame();
	}
	
	public static Touch Finger (Vector2 point, TouchPhase phase) {
		return new Touch { fingerId = 0, position = point, phase = phase };
	}
	
	/// <summary>
	/// Began and Ended fall in separate frames, and the empty third frame leaves Input with no
	/// touches before the next command.
	/// </summary>
	public static void Tap (Vector2 point) {
		Frame(Finger(point, TouchPhase.Began));
		Frame(Finger(point, TouchPhase.Ended));
		Frame();
	}
	
	public static void Drag (Vector2 from, Vector2 to) {
		Frame(Finger(from, TouchPhase.Began));
		Frame(Finger(to, TouchPhase.Moved));
		Frame(Finger(to, TouchPhase.Ended));
		Frame();
	}
	
	public static void Wait (float seconds) {
		// Frames run for the seconds at 30 a second, rounded: 1 gives 30 frames, while 0.01 gives
		// 0.3 and so none.
		for(int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++) {
			Frame();
		}
	}
	
	/// <summary>
	/// The active object of that name, the last made where there are several.
	/// </summary>
	public static GameObject Find (string name) {
		return Engine.objects.LastOrDefault(o => o.active && o.name == name);
	}
	
	/// <summary>
	/// The screen point of an object: every camera here sits at the origin, a unit to a pixel.
	/// </summary>
	public static Vector2 Point (string name) {
		return Point(Find(name));
	}
	
	static Vector2 Point (GameObject o) {
		Vector3 p = o.transform.position;
		// A button at (0, 150) lies at (240, 550) on the 480x800 screen, the point
		// ScreenToWorldPoint maps back to it.
		return new Vector2(p.x + Screen.width / 2f, p.y + Screen.height / 2f);
	}
	
	static GameObject NewCamera (string name) {
		GameObject cam = new GameObject(name);
		// Half the screen height makes a world unit one pixel: ScreenToWorldPoint's unit is 2 *
		// 400 / 800 = 1.
		cam.AddComponent<Camera>().orthographicSize = Screen.height / 2f;
		return cam;
	}
	
	/// <summary>
	/// An object at local x, y under parent, with a box collider where it is a button.
	/// </summary>
	public static GameObject Part (string name, float x, float y, GameObject parent, bool button) {
		GameObject part = new GameObject(name);
		part.transform.localPosition = new Vector3(x, y, 0);
		if(parent) part.transform.parent = parent.transform;
		// At scale 1 the box reaches 40 to each side and 30 up and down, so buttons stacked 100
		// apart do not overlap.
		if(button) part.AddComponent<BoxCollider>().size = new Vector3(80, 60, 1);
		return part;
	}
	
	static Animation Button (string name, float x, float y, GameObject parent) {
		return Part(name, x, y, parent, true).AddComponent<Animation>();
	}
	
	static GameObject Option (string name, float y, GameObject parent) {
		GameObject option = Part(name, 0, y, parent, true);
		// Physics.RaycastAll skips disabled colliders, so a tap cannot reach an option while its
		// collider stays off.
		option.collider.enabled = false;
		option.AddComponent<PackedSprite>();
		return option;
	}
	
	static void BuildMainMenu () {
		NewCamera("Main Camera");
		Part("Background", 0, 0, null, false).AddComponent<BGResizer>().transform.localScale = new Vector3(2, 1, 1);
		Part("Edge Background", 0, 0, null, false).AddComponent<BGResizerCenterPivot>().transform.localScale = new Vector3(2, 1, 1);
		PluginsController plugins = Part("Plugins", 0, 0, null, false).AddComponent<PluginsController>();
		plugins.chartBoostAppID_android = "example-android-app";
		plugins.chartBoostAppSignature_android = "example-android-signature";
		MainMenu menu = new GameObject("Main Menu").AddComponent<MainMenu>();
		menu.mainGameLevel = GameLevel;
		menu.newsURL = NewsHost;
		menu.bgm = menuMusic;
		menu.playAnim = Button("Play", 0, 150, null);
		menu.moreGamesAnim = Button("More Games", 0, 50, null);
		menu.gameCenterAnim = Button("Game Center", 0, -50, null);
		menu.newsAnim = Button("News", 0, -150, null);
		// Options sits at the same point as the Settings button but not under it; the Gear, a
		// child at 0, 0, shares the button's position.
		menu.settingsAnim = Button("Settings", -180, -94, null);
		menu.settingsGear = Part("Gear", 0, 0, menu.settingsAnim.gameObject, false);
		menu.optionParent = Part("Options", -180, -94, null, false);
		menu.option1 = Option("Sound", 0, menu.optionParent);
		menu.option2 = Option("Music", 80, menu.optionParent);
		menu.playButton = menu.playAnim.gameObject;
		menu.moreGamesButton = menu.moreGamesAnim.gameObject;
		menu.settingsButton = menu.settingsAnim.gameObject;
		menu.gameCenterButton = menu.gameCenterAnim.gameObject;
		menu.newsButton = menu.newsAnim.gameObject;
	}
	
	/// <summary>
	/// Runs through Resources.Load and Object.Instantiate, which place the returned root; every
	/// part, the camera too, is under root, so all of them move with it.
	/// </summary>
	static GameObject BuildPauseMenu () {
		GameObject root = new GameObject("Pause Menu");
		Part("Pause Background", 0, 0, root, false).AddComponent<PauseMenuBGResizer>().transform.localScale = new Vector3(2, 1, 1);
		PauseMenu menu = root.AddComponent<PauseMenu>();
		menu.renderCamera = NewCamera("Pause Camera").GetComponent<Camera>();
		menu.renderCamera.transform.parent = root.transform;
		menu.mainMenuLevel = MainMenuLevel;
		menu.newsURL = NewsHost;
		menu.playAnim = Button("Play", 0, 150, root);
		menu.moreGamesAnim = Button("More Games", 0, 50, root);
		menu.homeAnim = Button("Home", 0, -50, root);
		menu.newsAnim = Button("News", 0, -150, root);
		menu.settingsAnim = Button("Settings", -180, 93, root);
		menu.settingsGear = Part("Gear", 0, 0, menu.settingsAnim.gameObject, false);
		menu.optionParent = Part("Options", -180, 93, root, false);
		menu.sound = Option("Sound", 0, menu.optionParent);
		menu.music = Option("Music", -80, menu.optionParent);
		menu.playButton = menu.playAnim.gameObject;
		menu.moreGamesButton = menu.moreGamesAnim.gameObject;
		menu.homeButton = menu.homeAnim.gameObject;
		menu.settingsButton = menu.settingsAnim.gameObject;
		menu.newsButton = menu.newsAnim.gameObject;
		foreach(Animation button in new Animation[] { menu.playAnim, menu.moreGamesAnim, menu.homeAnim, menu.settingsAnim, menu.newsAnim }) {
			button.gameObject.AddComponent<PauseMenuButtonResizer>();
		}
		return root;
	}
}

/// <summary>
/// The game around the pause menu: it resumes when the menu's Play sends it that.
/// </summary>
public class Game : MonoBehaviour {
	/// <summary>
	/// Engine.Call finds this method by name through reflection, private as it is, when
	/// SendMessage("Resumed") reaches this object.
	/// </summary>
	void Resumed () {
		Time.timeScale = 1;
		Console.WriteLine("game resumed");
	}
}
