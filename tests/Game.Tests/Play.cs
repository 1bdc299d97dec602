using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the console player does: the scene, typed clicks and keys, the engine's step.
/// The save lives in a folder of the test run's own.
/// </summary>
static class Play {
	public static GameObject root;
	public static StringWriter log;
	public static StringWriter output;

	static Play () {
		Environment.SetEnvironmentVariable ("XDG_DATA_HOME", Path.Combine (Path.GetTempPath (), "quiz-tests-" + Environment.ProcessId));
	}

	/// <summary>
	/// A launch; fresh drops the save, tutorialDone then marks the tutorial as seen.
	/// </summary>
	public static GameManager Launch (bool fresh = true, bool tutorialDone = true) {
		Engine.Reset ();
		if (fresh) {
			PlayerPrefs.DeleteAll ();
			if (tutorialDone) {
				PlayerPrefs.SetInt (PlayerPrefString.pps_FirstPlay, 1);
			}
		}
		log = new StringWriter ();
		output = new StringWriter ();
		Console.SetError (log);
		Console.SetOut (output);
		root = Scene.Build ();
		Engine.Step (0.1f);
		return GameManager.THIS;
	}

	public static void Click (string label) {
		Button button = Program.FindButton (root, label);
		Assert.True (button != null && button.interactable, label + " is not clickable");
		button.onClick.Invoke ();
		Engine.Step (0.02f);
	}

	public static void Key () {
		Engine.HoldKey (KeyCode.Escape);
		Engine.Step (0.02f);
	}

	public static string Screen {
		get { return Program.Screen (root); }
	}

	public static void Until (Func<bool> done, float seconds = 30) {
		for (float t = 0; !done (); t += 0.1f) {
			Assert.True (t < seconds, "timed out:\n" + Screen);
			Engine.Step (0.1f);
		}
	}

	/// <summary>
	/// From the menu to the countdown of question 1.
	/// </summary>
	public static GameManager FirstQuestion (bool tutorialDone = true) {
		GameManager gm = Launch (true, tutorialDone);
		Click ("Play");
		Click ("OK");
		Until (() => gm.statusGame == StatusGame.isPlaying);
		return gm;
	}

	public static string Right {
		get { return TagManager.listAnswerLetters [GameManager.THIS.numAnswer_Correct]; }
	}

	public static string Wrong {
		get { return TagManager.listAnswerLetters [GameManager.THIS.listAnswers_Incorrect [0]]; }
	}

	/// <summary>
	/// Answers right and waits for the next question's countdown.
	/// </summary>
	public static void AnswerRight () {
		GameManager gm = GameManager.THIS;
		int step = gm.numQuestion;
		Click (Right);
		Until (() => gm.numQuestion == step + 1 && gm.statusGame == StatusGame.isPlaying);
	}

	/// <summary>
	/// Answers right until the countdown of the given step runs.
	/// </summary>
	public static void ClimbTo (int step) {
		while (GameManager.THIS.numQuestion < step) {
			AnswerRight ();
		}
	}
}
