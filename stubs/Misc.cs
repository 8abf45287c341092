// Stand-in for the rest of Unity that the game calls: PlayerPrefs (kept in one file), Input,
// Application, Debug, QualitySettings, audio, animator, camera, light, particles, canvas group,
// renderer, material and the inspector attributes. Not Unity: plain holders of their state, with no
// rendering and no sound.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string FilePath => Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, object> Data => data ??= File.Exists(FilePath)
			? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p =>
				p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2])
			: new Dictionary<string, object>();

		internal static void Reload() => data = null;

		static T Get<T>(string key, T defaultValue) => Data.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

		/// <summary>
		/// Each Set call rewrites the whole file at once, while Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value)
		{
			Data[key] = value;
			Save();
		}

		static void Save() => File.WriteAllLines(FilePath, Data.Select(p =>
			$"{p.Key}\t{(p.Value is int ? "i" : p.Value is float ? "f" : "s")}\t{Convert.ToString(p.Value, CultureInfo.InvariantCulture)}"));

		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteAll()
		{
			Data.Clear();
			Save();
		}
	}

	public enum KeyCode
	{
		Space,
		Escape
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 acceleration { get; internal set; }
		/// <summary>
		/// An axis name that was never set gives 0 here, while Unity throws an ArgumentException
		/// for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public static class Application
	{
		/// <summary>
		/// Unity opens the URL; this stub only prints it and records it in Host.OpenedUrls.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
			Host.OpenedUrls.Add(url);
		}

		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class QualitySettings
	{
		internal static int level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public void Play() { }
		public void Stop() { }
	}

	public class Animator : Behaviour
	{
		public void SetTime(double time) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1, startSpeed = 5, startLifetime = 5;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Clear() { }
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public class Shader : Object { }

	public class Material : Object
	{
		internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader;
		public Color color = Color.white;

		public Material(Shader shader) => this.shader = shader;

		/// <summary>
		/// SetColor here leaves the color field unchanged, unlike Unity, where color reads and
		/// writes the "_Color" property.
		/// </summary>
		public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
	}

	public class MeshRenderer : Component
	{
		Material own;
		public Bounds bounds;
		public Material sharedMaterial;

		/// <summary>The renderer's own copy of its shared material, made on first use.</summary>
		public Material material => own ??= new Material(sharedMaterial.shader) { color = sharedMaterial.color };
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height = 8) { }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class HideInInspector : Attribute { }

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}
