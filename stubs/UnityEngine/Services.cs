// Stand-in for the Unity engine: time, input, screen, saved preferences, resources, random numbers,
// the log and the application, as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The host plays with a mouse, as the editor does: a tap is a mouse press.</summary>
	public static class Input
	{
		internal static bool s_mouseDown;
		internal static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index)
		{
			throw new ArgumentException("Index out of bounds.");
		}

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 can ever read true here, whereas Unity reports the right and middle
			// buttons too.
			return button == 0 && s_mouseDown;
		}

		public static bool GetKey(KeyCode key)
		{
			return s_keys.Contains(key);
		}

		internal static void Clear()
		{
			s_mouseDown = false;
			s_keys.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 720 by 1280 whatever the window, whereas Unity reports the real
		/// display.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	/// <summary>Kept in a file beside the build, so a second launch sees what the first saved.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> s_values;

		private static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			return Values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			// Every change is written to disk at once, whereas Unity keeps changes in memory until
			// PlayerPrefs.Save or a normal quit.
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		private static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values)
			{
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] pair = line.Split('\t');
							s_values[pair[0]] = pair[1];
						}
					}
				}
				return s_values;
			}
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Text assets come from the Resources folder beside the build; prefabs and other assets are registered by the host.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type type)
		{
			Object asset;
			if (s_registered.TryGetValue(path, out asset))
			{
				return type.IsInstanceOfType(asset) ? asset : null;
			}
			if (type == typeof(TextAsset))
			{
				foreach (string extension in new string[] { ".txt", ".xml", ".bytes" })
				{
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
					if (File.Exists(file))
					{
						TextAsset text = new TextAsset();
						text.name = Path.GetFileNameWithoutExtension(file);
						text.text = File.ReadAllText(file);
						return text;
					}
				}
			}
			return null;
		}
	}

	public static class Random
	{
		private static readonly System.Random s_random = new System.Random();

		public static int Range(int min, int max)
		{
			return max <= min ? min : s_random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)s_random.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			// Only a flag is set and the program goes on, whereas Unity's player shuts down.
			EngineHost.IsQuit = true;
		}
	}

	/// <summary>Java classes exist only on Android; off it, as here, making one throws.</summary>
	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className)
		{
			throw new Exception("AndroidJavaClass " + className + " is only available on Android");
		}

		public void CallStatic(string methodName, params object[] args)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
