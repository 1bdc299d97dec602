// Stand-in for the game's link to an ad network (not that network's code): no ad is fetched or
// shown; banners and interstitials are logged, and a reward video is always at hand once requested.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public static GoogleMobileAdsDemoScript THIS;
	bool isVideoLoaded;

	void Awake () {
		THIS = this;
	}

	public void Show_Banner () {
		if (!DatabaseManager.THIS.userInfor.isNoAds) {
			Debug.Log ("Ad: banner");
		}
	}

	/// <summary>
	/// The interstitial closes at once; closing goes on to the language screen's exit (0) or the menu (1).
	/// </summary>
	public void ShowInterstitial (int id) {
		if (!DatabaseManager.THIS.userInfor.isNoAds) {
			Debug.Log ("Ad: interstitial " + id);
		}
		if (id == 0) {
			GameManager.THIS.BackFromLanguage ();
		} else {
			GameManager.THIS.BackToMenu ();
		}
	}

	public void Request_Video () {
		isVideoLoaded = true;
	}

	public bool CheckVideo () {
		return isVideoLoaded;
	}

	/// <summary>
	/// Plays the loaded video to its end, which grants the reward, then closes it.
	/// </summary>
	public void ShowRewardBasedVideo (int id) {
		if (isVideoLoaded) {
			isVideoLoaded = false;
			Debug.Log ("Ad: reward video " + id);
			GameManager.THIS.Change_OtherQuestion_RewardVideo ();
		}
		GameManager.THIS.Check_Close_VideoReward_Admob ();
	}
}
