// Stand-in for the Unity engine: time, input, screen and camera, sound, sprites, the animator,
// PlayerPrefs and the log. It draws nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Advances by each frame's length times timeScale.</summary>
		public static float time;
		/// <summary>The scaled frame length; the fixed step inside FixedUpdate.</summary>
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { None, A, Space, UpArrow, LeftArrow, RightArrow }

	/// <summary>The host presses and releases keys and the mouse button, moves the mouse and tilts the device.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		static bool mouseButton;
		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		internal static void Clear()
		{
			held.Clear();
			pressed.Clear();
			mouseButton = false;
			mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			acceleration = Vector3.zero;
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down && held.Add(key)) pressed.Add(key);
			if (!down) held.Remove(key);
		}
		public static void SetMouseButton(bool down) { mouseButton = down; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		/// <summary>True only on the first frame the key is down.</summary>
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
		internal static void EndFrame() { pressed.Clear(); }
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>The camera on the active object tagged MainCamera.</summary>
		public static Camera main { get { return Engine.All<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

		/// <summary>For an orthographic camera whose aspect is the screen's.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
		}
	}

	/// <summary>A placeholder clip: a name and a length.</summary>
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		bool playing;
		float end;

		/// <summary>Plays until the clip's length divided by the pitch has passed, always while looping.</summary>
		public void Play()
		{
			playing = clip != null;
			if (playing) end = Time.time + clip.length / pitch;
		}
		public void Stop() { playing = false; }
		public bool isPlaying { get { return playing && (loop || Time.time < end); } }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>A blank placeholder picture.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
		public bool enabled = true;
	}

	/// <summary>Plays no clips, so its parameters change nothing.</summary>
	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value) { }
	}

	/// <summary>Kept in a small file of key=value lines; setting the path reloads it.</summary>
	public static class PlayerPrefs
	{
		static string file;
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static string path
		{
			get { return file; }
			set
			{
				file = value;
				values.Clear();
				if (File.Exists(file))
					foreach (string[] line in File.ReadAllLines(file).Select(l => l.Split('=')))
						values[line[0]] = int.Parse(line[1]);
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void Save() { File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Debug
	{
		/// <summary>Writes the line to standard error.</summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}
}
