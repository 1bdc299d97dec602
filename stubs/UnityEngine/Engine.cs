// Stand-in for the Unity engine (not Unity's code): the player loop. Engine is no Unity class; the
// console player and the tests step the world, press keys and send application messages through it.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Behaviour> behaviours = new List<Behaviour> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static HashSet<KeyCode> keysNext = new HashSet<KeyCode> ();
		internal static double time;
		internal static double realtime;
		internal static int frameCount;
		static bool paused;
		public static bool quit;

		/// <summary>
		/// Runs the world for the given seconds in frames of at most 0.02 s; nothing runs while the
		/// application is paused or has quit.
		/// </summary>
		public static void Step (float seconds) {
			int frames = Math.Max (1, (int)Math.Ceiling (seconds / 0.02f - 1e-3f));
			for (int n = 0; n < frames && !paused && !quit; n++) {
				Frame (seconds / frames);
			}
		}

		static void Frame (float seconds) {
			frameCount++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			realtime += seconds;
			keys = keysNext;
			keysNext = new HashSet<KeyCode> ();
			if (frameCount == 1) {
				Broadcast ("OnApplicationFocus", true);
			}
			foreach (MonoBehaviour script in Live ()) {
				if (!script.started && script.enabled && script.gameObject.activeInHierarchy) {
					script.started = true;
					script.Send ("Start");
				}
			}
			foreach (MonoBehaviour script in Live ()) {
				if (script.started && script.enabled && script.gameObject.activeInHierarchy) {
					script.Send ("Update");
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray ()) {
				if (coroutine.Ready) {
					coroutine.Step ();
				}
			}
			coroutines.RemoveAll (c => c.done);
			foreach (Behaviour behaviour in behaviours.ToArray ()) {
				Animator animator = behaviour as Animator;
				if (animator != null && animator.enabled && animator.gameObject.activeInHierarchy) {
					animator.Advance (animator.updateMode == AnimatorUpdateMode.UnscaledTime ? seconds : Time.deltaTime);
				}
			}
			keys.Clear ();
		}

		static List<MonoBehaviour> Live () {
			List<MonoBehaviour> live = new List<MonoBehaviour> ();
			foreach (Behaviour behaviour in behaviours) {
				if (behaviour is MonoBehaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy) {
					live.Add ((MonoBehaviour)behaviour);
				}
			}
			return live;
		}

		internal static void Broadcast (string message, params object[] args) {
			foreach (MonoBehaviour script in Live ()) {
				script.Send (message, args);
			}
		}

		/// <summary>
		/// Holds the key down for the next frame.
		/// </summary>
		public static void HoldKey (KeyCode key) {
			keysNext.Add (key);
		}

		/// <summary>
		/// Sends the application to the background (true) or back (false), as a phone does.
		/// </summary>
		public static void Pause (bool pause) {
			paused = pause;
			Broadcast (pause ? "OnApplicationFocus" : "OnApplicationPause", false);
			Broadcast (pause ? "OnApplicationPause" : "OnApplicationFocus", true);
		}

		/// <summary>
		/// Takes the focus away (false) or gives it back (true) while the application runs on, as a
		/// system dialog does.
		/// </summary>
		public static void Focus (bool focus) {
			Broadcast ("OnApplicationFocus", focus);
		}

		/// <summary>
		/// Declares a state of an animator, which Unity keeps in animation assets: the first one is its
		/// default; each event is a time in the state and what it calls.
		/// </summary>
		public static void AddState (Animator animator, string state, float length, bool loop, params (float time, Action call)[] events) {
			animator.states.Add (new Animator.State { name = state, length = length, loop = loop, events = events });
		}

		/// <summary>
		/// Ends the running world (as closing the player would) and drops the prefs held in memory, so
		/// the next world starts as a new launch.
		/// </summary>
		public static void Reset () {
			foreach (GameObject obj in objects.ToArray ()) {
				if (obj.transform.parent == null) {
					obj.SetActive (false);
				}
			}
			objects.Clear ();
			behaviours.Clear ();
			coroutines.Clear ();
			keysNext.Clear ();
			time = realtime = 0;
			frameCount = 0;
			Time.timeScale = 1;
			paused = quit = false;
			PlayerPrefs.data = null;
		}
	}
}
