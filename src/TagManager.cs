/// <summary>
/// Fixed game data. Index n of listResults and listScores is the prize and score for step n; the
/// language ids index listLanguage and name the question banks.
/// </summary>
public class TagManager {
	public static string[] listLanguage = new string[] {
		"English", "Vietnamese", "Spanish", "French", "German", "Portuguese",
		"Italian", "Indonesian", "Dutch", "Turkish", "Polish"
	};

	public static string[] listResults = new string[] {
		"You leave without a prize.",
		"100", "200", "300", "500", "1,000",
		"2,000", "4,000", "8,000", "16,000", "32,000",
		"64,000", "125,000", "250,000", "500,000", "1,000,000"
	};

	public static int[] listScores = new int[] {
		0,
		100, 200, 300, 500, 1000,
		2000, 4000, 8000, 16000, 32000,
		64000, 125000, 250000, 500000, 1000000
	};

	public static string[] listAnswerLetters = new string[] {
		"A", "B", "C", "D"
	};
}
