using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// idTutCur is the tutorial step reached; tutorialList holds the elements it highlights in order.
/// </summary>
public class TutorialManager : MonoBehaviour {
	public int idTutCur;
	public List<TutorialElement> tutorialList;
}
