/// <summary>
/// Saved player data: language id, best score and the no-ads flag.
/// </summary>
[System.Serializable]
public class UserInfor {
	public int idLanguage;
	public int highScore;
	public bool isNoAds;
}
