using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One cached WaitForSeconds per duration, so coroutines can yield it again and again.
/// </summary>
public static class Yielders {
	static Dictionary<float, WaitForSeconds> timeIntervals = new Dictionary<float, WaitForSeconds> ();

	public static WaitForSeconds GetFloat (float seconds) {
		WaitForSeconds wait;
		if (!timeIntervals.TryGetValue (seconds, out wait)) {
			wait = new WaitForSeconds (seconds);
			timeIntervals.Add (seconds, wait);
		}
		return wait;
	}
}
