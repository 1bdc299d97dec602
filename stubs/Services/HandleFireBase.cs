// Stand-in for the game's link to an analytics service (not that service's code): events are only logged.
using UnityEngine;

public class HandleFireBase : MonoBehaviour {
	public static HandleFireBase THIS;

	void Awake () {
		THIS = this;
	}

	public void LogCurrentScreen (string screenName, string screenClass) {
		Debug.Log ("Analytics: screen " + screenName + " (" + screenClass + ")");
	}

	public void LogEventWithString (string eventName) {
		Debug.Log ("Analytics: " + eventName);
	}

	public void LogEventWithFloat (string eventName, string parameterName, float value) {
		Debug.Log ("Analytics: " + eventName + " " + parameterName + "=" + value);
	}
}
