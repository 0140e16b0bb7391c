// Stand-in for the Unity engine's services (not the engine itself): time, input from the host,
// logging, saved preferences, resources, random numbers, and placeholder sound, animation and bodies.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Y = 121,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		JoystickButton0 = 330,
		Joystick1Button0 = 350
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>Inside FixedUpdate this is the fixed step, as in the engine.</summary>
		public static float deltaTime => Engine.inFixed ? fixedDeltaTime : (float)Engine.FrameTime * timeScale;
	}

	/// <summary>Keys are held down by the host for one frame; an axis keeps the value the host set.</summary>
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
		public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
		public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float v) ? v : 0f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		public static string identifier = "com.sample.game";
		public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
		public static void Quit() => Engine.QuitRequested = true;
	}

	/// <summary>Kept in memory, read from a file on first use; Save writes the file.</summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game", "PlayerPrefs.txt");
		static Dictionary<string, object> data;

		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null)
					return data;
				data = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')))
						data[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
				return data;
			}
		}

		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static int GetInt(string key) => Data.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => Data.TryGetValue(key, out object v) && v is float f ? f : 0f;
		public static void SetInt(string key, int value) => Data[key] = value;
		public static void SetFloat(string key, float value) => Data[key] = value;
		public static void SetString(string key, string value) => Data[key] = value;
		public static void DeleteAll() => data = new Dictionary<string, object>();

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, Data.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
				Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object o) ? o : null;
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random(7);
		public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.magnitude > 1);
				return v;
			}
		}
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	/// <summary>No sound is played here.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { }
	}

	public enum ForceMode
	{
		Force,
		Impulse
	}

	/// <summary>No bodies are simulated here; only sphere colliders take part in physics.</summary>
	public class Rigidbody : Component
	{
		public void AddForce(Vector3 force, ForceMode mode) { }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime;
		public bool IsName(string name) => name == state;
	}

	/// <summary>A trigger starts that state at normalizedTime 0, rising 1 a second, back to the default state "" at 1.</summary>
	public class Animator : Behaviour
	{
		AnimatorStateInfo current = new AnimatorStateInfo { state = "" };

		public void SetTrigger(string name) => current = new AnimatorStateInfo { state = name };
		public void SetFloat(string name, float value) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => current;

		void Update()
		{
			if (current.state == "")
				return;
			current.normalizedTime += Time.deltaTime;
			if (current.normalizedTime >= 1)
				current = new AnimatorStateInfo { state = "" };
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true, blocksRaycasts = true;
	}
}
