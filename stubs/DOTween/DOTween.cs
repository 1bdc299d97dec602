// Replacement for the DOTween tween library (not its code): the calls GameManager makes, written
// from those calls and ticked by the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback ();

	public class Tween {
		internal TweenCallback onComplete;
		internal bool isIndependentUpdate;
		internal bool isComplete;

		internal virtual bool Tick () {
			return true;
		}
	}

	public class Tweener : Tween {
		internal float duration;
		internal float elapsed;
		internal Action<float> apply;

		internal override bool Tick () {
			elapsed += isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
			apply (Math.Min (1, elapsed / duration));
			return elapsed >= duration;
		}
	}

	/// <summary>
	/// Completes once every tween appended to it has completed; each tween plays from its creation.
	/// </summary>
	public class Sequence : Tween {
		List<Tween> tweens = new List<Tween> ();

		public Sequence Append (Tween tween) {
			tween.isIndependentUpdate = isIndependentUpdate;
			tweens.Add (tween);
			return this;
		}

		internal override bool Tick () {
			return tweens.Count > 0 && tweens.TrueForAll (t => t.isComplete);
		}
	}

	public static class DOTween {
		static List<Tween> tweens = new List<Tween> ();
		static DOTweenComponent component;

		internal static T Add<T> (T tween) where T : Tween {
			if (component == null) {
				component = new GameObject ("[DOTween]").AddComponent<DOTweenComponent> ();
			}
			tweens.Add (tween);
			return tween;
		}

		public static Sequence Sequence () {
			return Add (new Sequence ());
		}

		/// <summary>
		/// Drops every tween; no OnComplete fires.
		/// </summary>
		public static void KillAll () {
			tweens.Clear ();
		}

		internal static void Update () {
			foreach (Tween tween in tweens.ToArray ()) {
				if (tweens.Contains (tween) && tween.Tick ()) {
					tween.isComplete = true;
					tweens.Remove (tween);
					if (tween.onComplete != null) {
						tween.onComplete ();
					}
				}
			}
		}

		internal static void Stop () {
			component = null;
			KillAll ();
		}
	}

	/// <summary>
	/// Hidden script that ticks the tweens every frame; made on first use.
	/// </summary>
	public class DOTweenComponent : MonoBehaviour {
		void Update () {
			DOTween.Update ();
		}

		void OnDisable () {
			DOTween.Stop ();
		}
	}

	public static class TweenSettingsExtensions {
		public static T OnComplete<T> (this T tween, TweenCallback action) where T : Tween {
			tween.onComplete = action;
			return tween;
		}

		/// <summary>
		/// True: the tween, or a sequence's tweens, run on unscaled time and move while timeScale is 0.
		/// </summary>
		public static T SetUpdate<T> (this T tween, bool isIndependentUpdate) where T : Tween {
			tween.isIndependentUpdate = isIndependentUpdate;
			return tween;
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOMove (this Transform target, Vector3 endValue, float duration) {
			Vector3 start = target.position;
			return To (duration, k => target.position = start + (endValue - start) * k);
		}

		public static Tweener DOScaleX (this Transform target, float endValue, float duration) {
			float start = target.localScale.x;
			return To (duration, k => target.localScale.x = start + (endValue - start) * k);
		}

		static Tweener To (float duration, Action<float> apply) {
			Tweener tweener = new Tweener ();
			tweener.duration = duration;
			tweener.apply = apply;
			return DOTween.Add (tweener);
		}
	}
}
