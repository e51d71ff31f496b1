// Stand-in for the Unity 4 engine's static services: time, input, log, PlayerPrefs, Resources,
// Application (level loading, quit) and the yield instructions of coroutines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}



	/// <summary>What the device reports for the frame that runs next (Engine.MouseDown and the like set it).</summary>
	public static class Input
	{
		public static bool multiTouchEnabled;
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		public static Vector3 acceleration { get { return Engine.acceleration; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message)
		{
			Engine.Errors.Add(new Exception(message + string.Empty));
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>Kept in memory and written to a file on each change; read back from the file at first use.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		/// <summary>The file that holds the values (tests set their own).</summary>
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RoadKill", "PlayerPrefs.txt");

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
					}
				return values;
			}
		}

		static void Write()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in Values)
				text.Append(pair.Key).Append('\t').Append(pair.Value.Replace("\\", "\\\\").Replace("\n", "\\n")).Append('\n');
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllText(path, text.ToString());
		}

		internal static void Forget() { values = null; }

		public static int GetInt(string key)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : 0;
		}

		public static string GetString(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : string.Empty;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Write();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Write();
		}
	}

	public static class Resources
	{
		/// <summary>The asset that the host registered under the path, else null as for a missing asset.</summary>
		public static Object Load(string path)
		{
			Object asset;
			return Engine.assets.TryGetValue(path, out asset) ? asset : null;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static int targetFrameRate;

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { levelName = name };
			Engine.loading.Add(op);
			return op;
		}

		public static void Quit() { Engine.Quit(); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Engine.Routine routine;
		internal Coroutine(Engine.Routine routine) { this.routine = routine; }
	}

	/// <summary>Loads for a second of frame time up to 0.9; the level loads on the frame after allowSceneActivation is set.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal string levelName;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}
}
