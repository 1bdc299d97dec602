using UnityEngine;

public class LoadingbarStartScene : MonoBehaviour {
	public static LoadingbarStartScene THIS;
	public GameObject objTextLoading;

	void Awake () {
		THIS = this;
	}

	/// <summary>
	/// Hides the loading text once the game has started.
	/// </summary>
	public void SetActiveTextLoading () {
		objTextLoading.SetActive (false);
	}
}
