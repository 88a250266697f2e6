// Stand-in for the Unity engine's Time, Input, Screen, Application, Debug, Random and Mathf, driven by EngineHost.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double exactTime;
		static double realTime;
		static float scale = 1f;

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get { return (float)exactTime; } }
		/// <summary>
		/// Unity reads this from the real clock; in this stub it grows only by the seconds passed
		/// to Advance, however much time really passes.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)realTime; } }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime = 0.02f;

		public static float timeScale
		{
			get { return scale; }
			set { scale = value; }
		}

		internal static void Advance(float seconds)
		{
			frameCount++;
			unscaledDeltaTime = seconds;
			deltaTime = seconds * scale;
			exactTime += deltaTime;
			realTime += seconds;
		}

		internal static void Reset()
		{
			exactTime = 0;
			realTime = 0;
			scale = 1f;
			deltaTime = 0;
			unscaledDeltaTime = 0;
			frameCount = 0;
			fixedDeltaTime = 0.02f;
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void NextFrame()
		{
			down = pending;
			pending = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			pending.Clear();
			down.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public enum ScreenOrientation { LandscapeLeft, AutoRotation }

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>
		/// Always LinuxPlayer in this stub, where Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static string persistentDataPath { get { return EngineHost.DataPath; } }

		public static void LoadLevel(int index) { EngineHost.LoadLevel(index); }

		public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }

		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned here, while Unity's float
		/// Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }

		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

		public static float Abs(float f) { return Math.Abs(f); }

		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	}
}
