// Stand-in for the game's link to a social network (not that network's code): nobody is ever logged
// in, a post is only logged, and the leaderboard holds the scores sent from this device.
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;

public class FBScript : MonoBehaviour {
	public static FBScript THIS;
	public Text txtLeaderboard;
	public List<int> listScores;
	public string lastPost;

	void Awake () {
		THIS = this;
	}

	/// <summary>
	/// Not logged in, so the login prompt shows.
	/// </summary>
	public void ClickSocial () {
		GameManager.THIS.pn_Popup_LoginFB.SetActive (true);
	}

	public void SetScore (int score) {
		listScores.Add (score);
	}

	public void UpdateGlobalLeaderboard () {
		List<int> scores = new List<int> (listScores);
		scores.Sort ((a, b) => b.CompareTo (a));
		parseJSON leaderboard = new parseJSON ();
		leaderboard.rank = new string[scores.Count];
		leaderboard.name = new string[scores.Count];
		leaderboard.score = new string[scores.Count];
		StringBuilder sb = new StringBuilder ();
		for (int n = 0; n < scores.Count; n++) {
			leaderboard.rank [n] = (n + 1).ToString ();
			leaderboard.name [n] = "You";
			leaderboard.score [n] = scores [n].ToString ();
			sb.Append (leaderboard.rank [n]).Append (". ").Append (leaderboard.name [n]).Append (" ").Append (leaderboard.score [n]).Append ("\n");
		}
		txtLeaderboard.text = sb.ToString ();
	}

	public void Button_Facebook_ShowShareQuestion () {
		GameManager.THIS.pnHelp_ShareFacebook.SetActive (true);
		GameManager.THIS.objIconGame.SetActive (true);
		GameManager.THIS.SetDisable_OtherFacebookScreenShoot ();
	}

	public void Button_Facebook_ShareQuestion () {
		lastPost = GameManager.THIS.txt_ContentQuestion.text;
		Debug.Log ("Social: posted " + lastPost);
		GameManager.THIS.ShowNotification_Message ("The question has been shared.");
	}

	public void ResetShare () {
		lastPost = null;
	}
}
