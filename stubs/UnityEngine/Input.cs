// Stand-in for the Unity 4 engine (UnityEngine) input, time, screen and log: what the host sets for the coming frame.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		None, Backspace, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool jump;
		static int mouse; // 1: button 0 went down this frame, 2: it goes up this frame
		public static float horizontal; // host: -1, 0 or 1, held until changed
		public static bool simulateMouseWithTouches;
		public static Vector3 mousePosition;

		// host side
		public static void pressKey(KeyCode k) { keys.Add(k); }
		public static void pressJump() { jump = true; }
		public static void touch(Vector2 screenPos) { mousePosition = screenPos; mouse = 1; }
		public static void endFrame() {
			keys.Clear();
			jump = false;
			mouse = mouse == 1 ? 2 : 0;
		}

		public static bool GetKeyDown(KeyCode k) { return keys.Contains(k); }
		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
		public static bool GetButtonDown(string name) { return name == "Jump" && jump; }
		public static float GetAxis(string name) { return name == "Horizontal" ? horizontal : 0; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && mouse == 1; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && mouse == 2; }
		public static int touchCount { get { return mouse == 1 ? 1 : 0; } }
		public static Touch[] touches { get { return mouse == 1 ? new Touch[] { new Touch { position = mousePosition } } : new Touch[0]; } }
	}

	public static class Time {
		public static float deltaTime = 1f / 60;
		public static float time; // advanced by Engine.step only
		public static int frameCount;
	}

	public static class Screen {
		public static int width = 960, height = 640;
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}
}
