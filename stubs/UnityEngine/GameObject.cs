// Stand-in for the Unity engine (not Unity's code): objects, components and their life cycle,
// written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Copies the object with its transform values, components and children, as a new root.
		/// </summary>
		public static GameObject Instantiate (GameObject original) {
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.transform.position = original.transform.position;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) {
				if (!(c is Transform)) {
					// A shallow copy: a field that points into the original's hierarchy still
					// points there, where Unity points it at the copy; a script already awoken or
					// started keeps those flags, so its clone gets no Awake or Start, unlike
					// Unity.
					copy.Attach ((Component)c.MemberwiseClone ());
				}
			}
			foreach (Transform child in original.transform) {
				Instantiate (child.gameObject).transform.SetParent (copy.transform);
			}
			copy.SetActive (original.activeSelf);
			return copy;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public Transform transform;
		bool active = true;
		bool applied = true;

		public GameObject (string name) {
			this.name = name;
			transform = new RectTransform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
			Refresh ();
		}

		/// <summary>
		/// Sends Awake, OnEnable and OnDisable where the active-in-hierarchy state changed, children included.
		/// </summary>
		internal void Refresh () {
			bool now = activeInHierarchy;
			if (now == applied) {
				return;
			}
			applied = now;
			foreach (Component c in components.ToArray ()) {
				c.Activated (now);
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.Refresh ();
			}
		}

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default (T);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			Attach (c);
			return c;
		}

		internal void Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
			if (c is Behaviour) {
				Engine.behaviours.Add ((Behaviour)c);
			}
			if (applied && activeInHierarchy) {
				c.Activated (true);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal virtual void Activated (bool on) {
		}
	}

	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform> ();
		public Transform parent { get; private set; }
		/// <summary>
		/// A plain field, not tied to the parent's: moving a parent moves no child, unlike Unity's
		/// world position.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = Vector3.one;

		public int childCount { get { return children.Count; } }

		public void SetParent (Transform newParent) {
			if (parent != null) {
				parent.children.Remove (this);
			}
			parent = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			}
			gameObject.Refresh ();
		}

		public T GetComponentInParent<T> () {
			for (Transform t = this; t != null; t = t.parent) {
				T found = t.GetComponent<T> ();
				if (found != null) {
					return found;
				}
			}
			return default (T);
		}

		public IEnumerator GetEnumerator () {
			return children.GetEnumerator ();
		}
	}

	public class RectTransform : Transform {
		public Vector2 offsetMin;
		public Vector2 offsetMax;
	}

	public class Behaviour : Component {
		/// <summary>
		/// Setting this sends no OnEnable or OnDisable, as Unity does; it only gates Start, Update,
		/// broadcast messages and animator steps.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		bool awoken;
		internal bool started;

		/// <summary>
		/// Calls a message such as Awake or Update by name, private ones too, when the script has it.
		/// </summary>
		internal void Send (string message, params object[] args) {
			MethodInfo method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		internal override void Activated (bool on) {
			if (on) {
				if (!awoken) {
					awoken = true;
					Send ("Awake");
				}
				Send ("OnEnable");
			} else {
				StopAllCoroutines ();
				Send ("OnDisable");
			}
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine coroutine = new Coroutine ();
			coroutine.owner = this;
			coroutine.routine = routine;
			Engine.coroutines.Add (coroutine);
			coroutine.Step ();
			return coroutine;
		}

		public void StopCoroutine (Coroutine coroutine) {
			coroutine.done = true;
		}

		public void StopAllCoroutines () {
			foreach (Coroutine coroutine in Engine.coroutines) {
				if (coroutine.owner == this) {
					coroutine.done = true;
				}
			}
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		double wakeTime;
		double wakeRealtime;

		internal bool Ready {
			get { return !done && frame != Engine.frameCount && Engine.time >= wakeTime - 1e-6 && Engine.realtime >= wakeRealtime - 1e-6; }
		}

		/// <summary>
		/// Runs to the next yield and notes what it waits for: null a frame, WaitForSeconds scaled
		/// time, WaitForSecondsRealtime unscaled time.
		/// </summary>
		internal void Step () {
			frame = Engine.frameCount;
			if (!routine.MoveNext () || done) {
				done = true;
				return;
			}
			// Any other yielded value, such as another coroutine, waits one frame here; Unity
			// waits until that coroutine ends.
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			WaitForSecondsRealtime waitRealtime = routine.Current as WaitForSecondsRealtime;
			wakeTime = wait != null ? Engine.time + wait.seconds : 0;
			wakeRealtime = waitRealtime != null ? Engine.realtime + waitRealtime.seconds : 0;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForSecondsRealtime {
		internal float seconds;

		public WaitForSecondsRealtime (float seconds) {
			this.seconds = seconds;
		}
	}
}
