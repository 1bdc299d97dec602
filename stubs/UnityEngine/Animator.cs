// Stand-in for the Unity engine (not Unity's code): Animator, playing the states the scene declares
// through Engine.AddState and calling their events.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum AnimatorUpdateMode {
		Normal,
		UnscaledTime
	}

	public class Animator : Behaviour {
		public AnimatorUpdateMode updateMode;
		internal class State {
			public string name;
			public float length;
			public bool loop;
			public (float time, Action call)[] events;
		}

		internal List<State> states = new List<State> ();
		State current;
		double timeState;
		int plays;

		public void Play (string stateName) {
			current = states.Find (s => s.name == stateName);
			timeState = 0;
			plays++;
		}

		internal override void Activated (bool on) {
			if (on && states.Count > 0) {
				Play (states [0].name);
			}
		}

		/// <summary>
		/// Moves the state on and calls each event whose time is passed; an event that plays another
		/// state ends the old one.
		/// </summary>
		internal void Advance (float seconds) {
			if (current == null) {
				return;
			}
			State state = current;
			int play = plays;
			double from = timeState;
			timeState += seconds;
			foreach ((float time, Action call) in state.events) {
				double at = time - 1e-4;
				if (from < at && at <= timeState) {
					call ();
					if (play != plays) {
						return;
					}
				}
			}
			if (state.loop && timeState >= state.length) {
				timeState -= state.length;
			}
		}
	}
}
