using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the player's saved data (userInfor, under PlayerPrefString.pps_UserInfor) and the question
/// bank of the chosen language, questions grouped by step.
/// </summary>
public class DatabaseManager : MonoBehaviour {
	public static DatabaseManager THIS;
	public UserInfor userInfor;
	public List<Question>[] listQuestions;
	Question questionCur;

	void Awake () {
		THIS = this;
		if (PlayerPrefs.HasKey (PlayerPrefString.pps_UserInfor)) {
			userInfor = JsonUtility.FromJson<UserInfor> (PlayerPrefs.GetString (PlayerPrefString.pps_UserInfor));
		} else {
			userInfor = new UserInfor ();
		}
	}

	void OnApplicationPause (bool isGamePause) {
		if (isGamePause) {
			SaveUserInfor ();
		}
	}

	void OnApplicationQuit () {
		SaveUserInfor ();
	}

	void SaveUserInfor () {
		PlayerPrefs.SetString (PlayerPrefString.pps_UserInfor, JsonUtility.ToJson (userInfor));
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Each line of the bank: step, question, the right answer, then three wrong ones, split by tabs.
	/// </summary>
	public void LoadDataQuestion () {
		TextAsset textAsset = Resources.Load<TextAsset> ("Questions/" + userInfor.idLanguage);
		listQuestions = new List<Question>[16];
		for (int n = 0; n < listQuestions.Length; n++) {
			listQuestions [n] = new List<Question> ();
		}
		foreach (string line in textAsset.text.Split ('\n')) {
			string[] s = line.TrimEnd ('\r').Split ('\t');
			if (s.Length < 6) {
				continue;
			}
			Question question = new Question ();
			question.contentQuestion = s [1];
			question.array_Answers = new Answer[4];
			for (int n = 0; n < 4; n++) {
				question.array_Answers [n] = new Answer ();
				question.array_Answers [n].content_Answer = s [n + 2];
				question.array_Answers [n].isCorrectAnswer = n == 0;
			}
			listQuestions [int.Parse (s [0])].Add (question);
		}
	}

	public Question SelectQuestion (int step) {
		questionCur = listQuestions [step] [Random.Range (0, listQuestions [step].Count)];
		return questionCur;
	}

	/// <summary>
	/// Another question of the same step than the one shown.
	/// </summary>
	public Question Help_ChangeQuestion (int step) {
		List<Question> others = listQuestions [step].FindAll (q => q != questionCur);
		questionCur = others [Random.Range (0, others.Count)];
		return questionCur;
	}

	public Question Help_ChangeQuestion_RewardVideo (int step) {
		return Help_ChangeQuestion (step);
	}

	/// <summary>
	/// The indices 0 to 3 in a random order: which answer stands in which slot.
	/// </summary>
	public List<int> RandomAnswerQuestion () {
		List<int> list = new List<int> { 0, 1, 2, 3 };
		for (int n = list.Count - 1; n > 0; n--) {
			int r = Random.Range (0, n + 1);
			int value = list [n];
			list [n] = list [r];
			list [r] = value;
		}
		return list;
	}
}
