using UnityEngine;

/// <summary>
/// Sits on a button the tutorial highlights: it is lifted into the highlight layer and put back
/// where it was afterwards.
/// </summary>
public class TutorialElement : MonoBehaviour {
	Transform parentOld;
	GameObject parentHighlight;

	public void SetNewParentHighlight (GameObject parent) {
		if (parentHighlight == null) {
			parentOld = transform.parent;
		}
		parentHighlight = parent;
		transform.SetParent (parent.transform);
		parent.SetActive (true);
	}

	public void ResetElement () {
		if (parentHighlight != null) {
			transform.SetParent (parentOld);
			parentHighlight.SetActive (false);
			parentHighlight = null;
		}
	}
}
