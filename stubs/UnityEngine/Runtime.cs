// Stand-in for the game engine (Unity): time, input, screen, application, log, quality settings and
// the immediate-mode GUI. The host sets the input; the GUI records each call of the frame so that the
// host can print the screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
		public static int frameCount;
		public static float realtimeSinceStartup;
	}

	public enum KeyCode { None, W, A, S, D, X, Z, Space, L, C, Q, E, F, P, LeftBracket, RightBracket, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		// Set by the host: the keys held this frame and the touches on the screen.
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static List<Touch> touchList = new List<Touch>();
		public static Vector3 acceleration;
		internal static HashSet<KeyCode> previous = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !previous.Contains(key);
		public static Touch[] touches => touchList.ToArray();
		public static int touchCount => touchList.Count;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		static string dataPath;
		public static int loadedLevel;

		// The folder in PERSISTENT_DATA_PATH, else "data" under the working directory.
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
					persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
				return dataPath;
			}
			set
			{
				dataPath = value;
				Directory.CreateDirectory(value);
			}
		}

		public static void LoadLevel(int level) { Host.pendingLevel = level; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Host.quit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception e) { Console.Error.WriteLine(e); }
	}

	public enum ShadowQuality { Disable, HardOnly, All }

	public static class QualitySettings
	{
		static int level = 2;
		public static ShadowQuality shadows = ShadowQuality.All;
		public static float lodBias = 1;
		public static int GetQualityLevel() => level;
		// The project has the levels 0 to 5.
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, 5); }
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle(), box = new GUIStyle();
	}

	public struct GUICall
	{
		public string kind, text;
		public Rect rect;
		public override string ToString() => kind + " \"" + text + "\" " + rect;
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static List<GUICall> calls = new List<GUICall>();
		internal static HashSet<int> used = new HashSet<int>();

		static void Record(string kind, string text, Rect rect) { calls.Add(new GUICall { kind = kind, text = text, rect = rect }); }
		public static void DrawTexture(Rect position, Texture image) => Record("DrawTexture", image?.name, position);
		public static void Label(Rect position, string text) => Record("Label", text, position);
		public static void Box(Rect position, string text) => Record("Box", text, position);

		// True when a touch that began this frame lies in the rect (y from the top); that touch
		// then presses no other button this frame.
		public static bool Button(Rect position, string text)
		{
			Record("Button", text, position);
			for (int i = 0; i < Input.touchList.Count; i++)
			{
				Touch t = Input.touchList[i];
				if (t.phase == TouchPhase.Began && !used.Contains(i) && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
				{
					used.Add(i);
					return true;
				}
			}
			return false;
		}
	}

	// The host runs OnGUI once a frame, for the repaint.
	public enum EventType { Repaint }
	public class Event
	{
		public static Event current = new Event();
		public EventType type;
	}

	public static class GUILayout
	{
		public static void Label(string text) => GUI.Label(new Rect(0, 0, Screen.width, 20), text);
	}
}
