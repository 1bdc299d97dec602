/// <summary>
/// A question's text together with its answer options.
/// </summary>
[System.Serializable]
public class Question {
	public string contentQuestion;
	public Answer[] array_Answers;
}
