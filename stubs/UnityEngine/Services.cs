// Stands in for Unity's static services: Time, Random, Input, Screen, SystemInfo, Application, Debug, PlayerPrefs,
// Resources, Physics, RenderSettings. The device is a 1080x1920 phone; PlayerPrefs live in memory (and in the file
// of Engine.UsePrefsFile); Resources come from Engine.RegisterResource, then from files under Engine.ResourcesFolder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Stubs;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		internal static void Step(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = 0f;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed)
		{
			// The stub draws from System.Random, so a seed gives a different sequence than Unity's
			// generator does with the same seed.
			rng = new System.Random(seed);
		}

		/// <summary>
		/// Unity's value can return 1.0, but NextDouble never does, so here value and the float
		/// Range never reach their upper end.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : rng.Next(min, max);
		}
	}

	public enum KeyCode
	{
		Escape = 27,
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key)
		{
			return Engine.keysUp.Contains(key);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// Width, height and dpi are fixed here, while Unity reads them from the real device or
		/// window.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static float dpi { get { return 440f; } }
		public static int sleepTimeout = -2;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return 4096; } }
		public static int graphicsMemorySize { get { return 1024; } }
		public static int processorCount { get { return 8; } }
		public static Rendering.GraphicsDeviceType graphicsDeviceType { get { return Rendering.GraphicsDeviceType.OpenGLES3; } }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static void OpenURL(string url)
		{
			Report.Line("url", url);
		}

		public static void Quit()
		{
			// Unity ends the application, but this stub only reports the call and sets
			// Engine.QuitRequested.
			Report.Line("app", "quit");
			Engine.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Report.Line("log", "" + message);
		}

		public static void LogWarning(object message)
		{
			// Unity marks warnings and errors with their own severity, but here LogWarning and
			// LogError write the same "log" line as Log.
			Log(message);
		}

		public static void LogError(object message)
		{
			Log(message);
		}
	}

	public static class PlayerPrefs
	{
		static T Get<T>(string key, T defaultValue)
		{
			return Engine.prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Engine.prefs[key] = value; }
		public static void SetFloat(string key, float value) { Engine.prefs[key] = value; }
		public static void SetString(string key, string value) { Engine.prefs[key] = value; }
		public static bool HasKey(string key) { return Engine.prefs.ContainsKey(key); }
		public static void Save() { Engine.SavePrefs(); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> files = new Dictionary<string, Object>();

		static Resources()
		{
			Engine.Resetting += files.Clear;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		// Registered assets under the folder, then its .png / .wav files, each sorted by path.
		public static T[] LoadAll<T>(string folder) where T : Object
		{
			IEnumerable<string> paths = Engine.registry.Keys.Where(k => k.StartsWith(folder + "/")).OrderBy(k => k, StringComparer.Ordinal);
			string dir = Path.Combine(Engine.ResourcesFolder, folder);
			if (Directory.Exists(dir))
			{
				paths = paths.Concat(Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories)
					.Select(f => Path.Combine(folder, Path.GetRelativePath(dir, f)).Replace('\\', '/'))
					.Where(f => f.EndsWith(".png") || f.EndsWith(".wav"))
					.Select(f => f.Substring(0, f.Length - 4))
					.OrderBy(f => f, StringComparer.Ordinal));
			}
			return paths.Select(p => Load(p, typeof(T)) as T).Where(o => o != null).ToArray();
		}

		/// <summary>
		/// Unity loads any asset type kept under Resources, but this stub finds only registered
		/// assets and .wav and .png files.
		/// </summary>
		static Object Load(string path, Type type)
		{
			if (Engine.registry.TryGetValue(path, out Object asset))
			{
				if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
				{
					return go.GetComponent(type);
				}
				return type.IsInstanceOfType(asset) ? asset : null;
			}
			string file = Path.Combine(Engine.ResourcesFolder, path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".wav") && type.IsAssignableFrom(typeof(AudioClip)))
			{
				return Cached(path + ".wav", () => new AudioClip { name = name });
			}
			if (File.Exists(file + ".png"))
			{
				Texture2D texture = (Texture2D)Cached(path + ".png", () => new Texture2D { name = name });
				if (type == typeof(Sprite))
				{
					return Cached(path + ".sprite", () => new Sprite { name = name, texture = texture });
				}
				return type.IsAssignableFrom(typeof(Texture2D)) ? texture : null;
			}
			return null;
		}

		static Object Cached(string key, Func<Object> make)
		{
			if (!files.TryGetValue(key, out Object o))
			{
				files[key] = o = make();
			}
			return o;
		}

		/// <summary>
		/// The body is empty, while Unity unloads assets nothing references; Cached objects here
		/// stay until Engine.Resetting clears them.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}
}

namespace UnityEngine.Rendering
{
	public enum GraphicsDeviceType
	{
		OpenGLES2 = 8,
		OpenGLES3 = 11,
	}
}
