/// <summary>
/// One answer option, and whether it is the correct one.
/// </summary>
[System.Serializable]
public class Answer {
	public string content_Answer;
	public bool isCorrectAnswer;
}
