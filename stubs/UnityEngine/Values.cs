// Stand-in for the Unity engine: values, assets and the engine's static services that the scripts
// read and set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public override string ToString()
		{
			return $"({x:F1}, {y:F1}, {z:F1})";
		}
	}

	public enum TextureFormat { ARGB32 }

	public enum KeyCode { None, Escape }

	// A texture stays loaded until it is destroyed.
	public class Texture : Object
	{
		internal static List<Texture> loaded = new List<Texture>();

		public Texture()
		{
			loaded.Add(this);
		}

		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Does nothing in this stub, whereas Unity uploads the changed pixels to the graphics
		/// card.
		/// </summary>
		public void Apply()
		{
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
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

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are settable fields here, unlike Unity, where Screen.width and height are
		/// read-only.
		/// </summary>
		public static int width, height;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Time
	{
		public static float timeScale = 1, time, deltaTime;
	}

	public static class Input
	{
		internal static KeyCode pressed;

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed == key;
		}
	}

	public static class Application
	{
		public static bool runInBackground;
	}
}
