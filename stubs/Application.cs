// Stand-in for the Unity engine's Application, Time, Screen and Input; the host sets the pointer
// and the keys, and follows LoadLevel and Quit through Engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Asks the host to load the scene once the frame ends.</summary>
		public static void LoadLevel(string name) => Engine.LoadRequest = name;

		public static void Quit() => Engine.QuitRequested = true;
	}

	public static class Time
	{
		public static float time => (float)Engine.time;

		public static float deltaTime => Engine.FrameTime;
	}

	public static class Screen
	{
		public static int width => 1280;

		public static int height => 720;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }

		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

		/// <summary>For the host: the key counts as pressed during the next frame.</summary>
		public static void PressKey(KeyCode key) => keys.Add(key);
	}
}
