// Stand-in for the Unity engine (UnityEngine): the player's frame loop, time, input, screen and levels.
// The host (here the example) registers its levels, loads one, feeds input and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Player {
		public const float frameTime = 1 / 30f;
		// The levels that the host builds, by name; any other loads empty
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static bool quit { get; internal set; }
		internal static int frames;
		internal static string levelToLoad;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		public static void Load (string level){
			foreach (GameObject o in objects.ToList())
				if (o)
					o.DestroyNow();
			coroutines.Clear();
			destroys.Clear();
			started.Clear();
			quit = false;
			frames = 0;
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevelName = level;
			Action build;
			if (levels.TryGetValue(level, out build))
				build();
		}

		// Input for the next frame: a click at a screen point, or a key
		public static void Click (float x, float y){
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mouseDown = true;
		}

		public static void Press (KeyCode key){
			Input.keys.Add(key);
		}

		public static void Frame (){
			Time.timeSinceLevelLoad = frames++ * frameTime;
			// New scripts: every Awake (and Main) before any Start
			List<MonoBehaviour> fresh;
			// Scripts made during a frame wake at the next frame's start, unlike Unity, which
			// calls Awake inside Instantiate.
			while ((fresh = Scripts().Where(s => !started.Contains(s)).ToList()).Count > 0){
				started.UnionWith(fresh);
				foreach (MonoBehaviour script in fresh){
					script.Send("Awake");
					script.Send("Main");
				}
				foreach (MonoBehaviour script in fresh)
					script.Send("Start");
			}
			foreach (MonoBehaviour script in Scripts())
				script.Send("Update");
			foreach (Coroutine coroutine in coroutines.ToList()){
				if (coroutine.owner && coroutine.ready)
					coroutine.Step();
				if (!coroutine.owner || coroutine.done)
					coroutines.Remove(coroutine);
			}
			foreach (KeyValuePair<Object, float> due in destroys.Where(d => d.Value <= Time.timeSinceLevelLoad + 0.0001f).ToList()){
				destroys.Remove(due);
				if (due.Key)
					due.Key.DestroyNow();
			}
			if (levelToLoad != null){
				string level = levelToLoad;
				levelToLoad = null;
				Load(level);
			}
			Input.mouseDown = false;
			Input.keys.Clear();
		}

		// The scripts of active objects
		static List<MonoBehaviour> Scripts (){
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}
	}

	public static class Time {
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode { Escape }

	// True only in the frame the input was fed for
	public static class Input {
		public static Vector3 mousePosition { get; internal set; }
		internal static bool mouseDown;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown (int button){
			// Only button 0 is ever down here; Unity also reports buttons 1 and 2.
			return button == 0 && mouseDown;
		}

		public static bool GetKeyDown (KeyCode key){
			return keys.Contains(key);
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		// The player stops after this frame
		public static void Quit (){
			Player.quit = true;
		}

		// Carried out at the end of the frame
		public static void LoadLevel (string name){
			Player.levelToLoad = name;
		}
	}

	public struct Resolution {
		public int width;
		public int height;
	}

	public static class Screen {
		public static bool fullScreen;
		public static Resolution currentResolution;

		public static void SetResolution (int width, int height, bool fullscreen){
			currentResolution = new Resolution { width = width, height = height };
			fullScreen = fullscreen;
		}
	}
}
