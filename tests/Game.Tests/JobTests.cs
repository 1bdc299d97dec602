/*
 * Plays whole jobs of the game through the stub engine, one fact each. A fact starts a world with
 * Launch or FirstQuestion, drives it with Click, Key, Until and the Engine calls Step, Pause and
 * Focus, and then checks the rendered Screen text, the captured log and output, and state on
 * GameManager, DatabaseManager and PlayerPrefs. Engine.Step cuts its seconds into frames of at
 * most 0.02 s, so the odd step lengths below are chosen to land just past a wait. Engine and
 * PlayerPrefs are static and shared, so the facts rely on xUnit running those of one class one
 * after another.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// One test a job of the game, played through its buttons and keys.
/// </summary>
public class JobTests {
	[Fact]
	public void Start_ShowsMenuAndLoadsTheSavedLanguage () {
		Launch ();
		// The menu must be the first panel rendered, with no loading text left, by the time Launch
		// returns.
		Assert.StartsWith ("----\nImage_Name\npn_Menu: [Play] | [Language]", Screen);
		Assert.DoesNotContain ("Loading", Screen);
		foreach (string logged in new[] { "Sound: clip_Menu", "Ad: banner", "Screen_MainMenu" }) {
			Assert.Contains (logged, log.ToString ());
		}
		Assert.Equal ("Capital of Japan?", DatabaseManager.THIS.listQuestions [1] [0].contentQuestion);
	}

	[Fact]
	public void Tutorial_HighlightsLanguageThenPlay_AndNeverShowsAgain () {
		Launch (true, false);
		Assert.Contains ("pnTutorial_ButtonMenu: [Language]", Screen);
		// The tutorial offers no clickable Play until Language has been gone through.
		Assert.Null (Program.FindButton (root, "Play"));
		Key ();
		// Escape during the tutorial must open no stop popup.
		Assert.DoesNotContain ("pn_Popup_StopGame", Screen);
		Click ("Language");
		Click ("OK");
		Assert.Contains ("pnTutorial_ButtonMenu: [Play]", Screen);
		Click ("Play");
		Assert.Equal (1, PlayerPrefs.GetInt ("FirstPlay"));
		// Application.Quit broadcasts OnApplicationQuit and then saves the prefs to file, so
		// FirstPlay outlives the restart.
		Application.Quit ();
		Launch (false);
		Assert.DoesNotContain ("pnTutorial", Screen);
		Key ();
		// With the tutorial done, Escape on the menu asks to exit.
		Assert.Contains ("Do you want to exit the game?", Screen);
	}

	[Fact]
	public void Language_SwitchesTickAndBank () {
		GameManager gm = Launch ();
		Click ("Language");
		Assert.True (gm.listObj_Languages [0].activeSelf);
		Click ("Vietnamese");
		Assert.True (gm.listObj_Languages [1].activeSelf && !gm.listObj_Languages [0].activeSelf);
		// Interstitial 0 makes the ad stub call GameManager.BackFromLanguage, which is what brings
		// the menu back here.
		Assert.Contains ("Ad: interstitial 0", log.ToString ());
		Assert.Contains ("pn_Menu", Screen);
		Assert.DoesNotContain ("pn_Language", Screen);
		Assert.Equal (1, DatabaseManager.THIS.userInfor.idLanguage);
		Click ("Play");
		Click ("OK");
		Until (() => gm.statusGame == StatusGame.isPlaying);
		string bank = File.ReadAllText ("Resources/Questions/1.txt");
		// The shown question must sit as a whole tab-separated field after a leading 1 in language
		// 1's bank file.
		Assert.Contains ("1\t" + gm.myQuestion.contentQuestion + "\t", bank);
	}

	[Fact]
	public void PlayQuestion_RevealsShuffledAnswersOneByOneThenCountsDown () {
		GameManager gm = Launch ();
		Click ("Play");
		Assert.Contains ("pn_Popup_Ready", Screen);
		Click ("OK");
		Until (() => gm.txtNumTimeCountDown.text == "30");
		Assert.Equal ("Question 1", gm.txt_NumQuestion.text);
		Assert.Equal (gm.myQuestion.contentQuestion, gm.txt_ContentQuestion.text);
		// When B has its text, C still shows only its letter: the answers appear one at a time.
		Until (() => gm.listTxtAnswers [1].text != "B.");
		Assert.Equal ("C.", gm.listTxtAnswers [2].text);
		Until (() => gm.statusGame == StatusGame.isPlaying);
		// Substring (2) drops the letter and dot; sorting both sides lets any shuffled order pass.
		string[] shown = gm.listTxtAnswers.Select (t => t.text.Substring (2)).OrderBy (s => s).ToArray ();
		Assert.Equal (gm.myQuestion.array_Answers.Select (a => a.content_Answer).OrderBy (s => s), shown);
		// Two seconds are 100 frames of 0.02 s and must take exactly two off the count.
		Engine.Step (2);
		Assert.Equal ("28", gm.txtNumTimeCountDown.text);
	}

	[Fact]
	public void RightAnswer_FlashesClapsAndMovesToTheNextStep () {
		GameManager gm = FirstQuestion ();
		int right = gm.numAnswer_Correct;
		Click (Right);
		Assert.Equal ("spr_Dap_an_chon", gm.listImgAnswers [right].sprite.name);
		// After a second, ten frames of 0.02 s must show both the chosen and the right sprite, so
		// the right answer flashes.
		Engine.Step (1);
		HashSet<string> flashes = new HashSet<string> ();
		for (int n = 0; n < 10; n++) {
			Engine.Step (0.02f);
			flashes.Add (gm.listImgAnswers [right].sprite.name);
		}
		Assert.Equal (new[] { "spr_Dap_an_chon", "spr_Dap_an_dung" }, flashes.OrderBy (s => s));
		Assert.True (gm.objAudienceClapping.activeSelf && gm.effect_Dollar_Normal_Question.activeSelf);
		Assert.False (gm.effect_FireWork_TargetImportantQuestion.activeSelf);
		Assert.Contains ("clip_Answer_Correct", log.ToString ());
		Until (() => gm.txt_NumQuestion.text == "Question 2" && gm.pn_Gameplay.gameObject.activeSelf);
		Assert.Contains ("Step1 spr_Moccauhoi_daqua | Step2 spr_Moccauhoi_tieptheo", Screen);
	}

	[Fact]
	public void WrongAnswer_ShowsBothThenTheRebornOffer () {
		GameManager gm = FirstQuestion ();
		int wrong = gm.listAnswers_Incorrect [0];
		Click (Wrong);
		// 1.03 s runs 52 frames of about 0.0198 s, landing just past one second.
		Engine.Step (1.03f);
		Assert.Equal ("spr_Dap_an_sai", gm.listImgAnswers [wrong].sprite.name);
		Assert.Equal ("spr_Dap_an_dung", gm.listImgAnswers [gm.numAnswer_Correct].sprite.name);
		Engine.Step (1);
		Assert.Contains ("pnHelp_WatchVideoReward", Screen);
	}

	[Fact]
	public void Timeout_StopsAtZeroAndOffersReborn () {
		GameManager gm = FirstQuestion ();
		// 29.5 s leaves the count above zero; the next 0.6 s passes the full 30.
		Engine.Step (29.5f);
		Assert.DoesNotContain ("pnHelp_WatchVideoReward", Screen);
		Engine.Step (0.6f);
		Assert.Equal ("0", gm.txtNumTimeCountDown.text);
		Assert.Contains ("clip_OutTime", log.ToString ());
		Assert.Contains ("pnHelp_WatchVideoReward", Screen);
	}

	[Fact]
	public void Win_AfterStep15_PaysTheTopPrizeWithFireworks () {
		GameManager gm = FirstQuestion ();
		ClimbTo (15);
		Click (Right);
		Until (() => gm.pn_Popup_Result.activeSelf, 20);
		// The top prize also becomes the high score.
		Assert.Equal ("Congratulations! You have won 1,000,000 USD.", gm.txtContenPopup_Result.text);
		Assert.True (gm.objFireWork.activeSelf);
		Assert.Equal (1000000, DatabaseManager.THIS.userInfor.highScore);
	}

	[Fact]
	public void Result_AddsTheScoreAndGoesBackToTheMenu () {
		GameManager gm = FirstQuestion ();
		AnswerRight ();
		AnswerRight ();
		Click ("Stop");
		Click ("Yes");
		// Two right answers and a stop pay 200 USD.
		Assert.Equal ("You have won 200 USD.", gm.txtContenPopup_Result.text);
		Assert.Equal (200, DatabaseManager.THIS.userInfor.highScore);
		Click ("OK");
		// Interstitial 1 makes the ad stub call GameManager.BackToMenu.
		Assert.Contains ("Ad: interstitial 1", log.ToString ());
		Assert.Contains ("pn_Menu", Screen);
		Click ("HighScore");
		Assert.Contains ("1. You 200", Screen);
	}

	[Fact]
	public void StopGame_NoResumesYesPaysNothingAtStepZero () {
		GameManager gm = FirstQuestion ();
		Key ();
		Assert.Contains ("pn_Popup_StopGame: Do you want to stop the game?\nobjButton_StopGame: [Yes] | [No]", Screen);
		Click ("No");
		Assert.DoesNotContain ("pn_Popup_StopGame", Screen);
		Assert.Equal (StatusGame.isPlaying, gm.statusGame);
		Click ("Stop");
		Click ("Yes");
		// Stopping before any right answer gives the first result text and no score.
		Assert.Equal (TagManager.listResults [0], gm.txtContenPopup_Result.text);
		Assert.Equal (0, DatabaseManager.THIS.userInfor.highScore);
	}

	[Fact]
	public void CallHelper_MovesTheChosenOneWhileTimeIsStopped () {
		GameManager gm = FirstQuestion ();
		Click ("Call");
		Click ("Helper2");
		Assert.Equal (0, Time.timeScale);
		Assert.Contains ("pnHelp_Call: [Helper2] | [OK]", Screen);
		// With timeScale 0 each frame's deltaTime is 0, so scaled time stands still and a
		// WaitForSeconds cannot end; the helper must move on unscaled time.
		Engine.Step (1.1f);
		Assert.Equal (100, gm.btnPnHelp_Call_Helper [1].transform.position.y);
		Assert.Matches ("^I'm sure the answer is [ABCD]$", gm.txtPnHelp_Call_CorrectAnswer.text);
		string left = gm.txtNumTimeCountDown.text;
		Click ("OK");
		Engine.Step (1);
		// One second after OK takes one off the count noted while time was stopped, so the count
		// did not run while the panel was open.
		Assert.Equal (int.Parse (left) - 1, int.Parse (gm.txtNumTimeCountDown.text));
		Assert.Contains ("[Call] (disabled)", Screen);
	}

	[Fact]
	public void AskAudience_ShowsAPollSummingTo100 () {
		GameManager gm = FirstQuestion ();
		Click ("Audience");
		Engine.Step (0.5f);
		// Half a second in, the poll is not shown yet; by 1.1 s it is.
		Assert.Equal ("", gm.txtPercent_pnHelp_HoiKhanGia [0].text);
		Engine.Step (0.6f);
		Assert.Equal (100, gm.sld_pnHelp_HoiKhanGia.Sum (s => s.value));
		Assert.Equal (gm.sld_pnHelp_HoiKhanGia [0].value + "%", gm.txtPercent_pnHelp_HoiKhanGia [0].text);
		Click ("OK");
		Assert.Equal (1, Time.timeScale);
		Assert.Contains ("[Audience] (disabled)", Screen);
	}

	[Fact]
	public void FiftyFifty_BlanksTwoWrongAnswers () {
		GameManager gm = FirstQuestion ();
		Click ("5050");
		Assert.Equal (2, gm.listAnswers.Count);
		foreach (int removed in gm.list5050) {
			Assert.NotEqual (gm.numAnswer_Correct, removed);
			// A removed answer keeps only its letter and a dot.
			Assert.Equal (TagManager.listAnswerLetters [removed] + ".", gm.listTxtAnswers [removed].text);
			Assert.Contains ("[" + TagManager.listAnswerLetters [removed] + "] (disabled)", Screen);
		}
		Assert.Contains ("[5050] (disabled)", Screen);
	}

	[Fact]
	public void ChangeQuestion_GivesAnotherOfTheSameStep () {
		GameManager gm = FirstQuestion ();
		Question before = gm.myQuestion;
		// Five seconds run first so that the 30 below proves the count restarted for the new
		// question.
		Engine.Step (5);
		Click ("Change");
		Engine.Step (1.1f);
		Until (() => gm.statusGame == StatusGame.isPlaying);
		Assert.NotSame (before, gm.myQuestion);
		Assert.Contains (gm.myQuestion, DatabaseManager.THIS.listQuestions [1]);
		Assert.Equal ("30", gm.txtNumTimeCountDown.text);
		Assert.Contains ("[Change] (disabled)", Screen);
	}

	[Fact]
	public void Share_PostsTheQuestionAndShowsANotification () {
		GameManager gm = FirstQuestion ();
		Click ("Share");
		Assert.Contains ("pnHelp_ShareFacebook: [Share] | [Close]\nobjIconGame", Screen);
		string left = gm.txtNumTimeCountDown.text;
		// A trip to the background and two seconds of play while the share panel is open must
		// leave the count where it was.
		Engine.Pause (true);
		Engine.Pause (false);
		Engine.Step (2);
		Assert.Equal (left, gm.txtNumTimeCountDown.text);
		Assert.False (gm.objButtonCloseHighScore.activeSelf);
		Click ("Share");
		Assert.Contains ("Social: posted " + gm.myQuestion.contentQuestion, log.ToString ());
		Assert.Contains ("The question has been shared.", Screen);
		Engine.Step (2);
		Assert.DoesNotContain ("shared", Screen);
		Click ("Close");
		Assert.DoesNotContain ("pnHelp_ShareFacebook", Screen);
		Assert.True (gm.objButtonCloseHighScore.activeSelf && !gm.objIconGame.activeSelf);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void Reborn_WatchGivesAnotherQuestionOnceAGame () {
		GameManager gm = FirstQuestion ();
		Question before = gm.myQuestion;
		Click (Wrong);
		Until (() => gm.pnHelp_WatchVideoReward.activeSelf);
		Assert.Equal ("10", gm.txtTimeCouter.text);
		Engine.Step (1.1f);
		// The reborn counter starts at 10 and must read 8 after 1.1 s.
		Assert.Equal ("8", gm.txtTimeCouter.text);
		Click ("Watch");
		Until (() => gm.statusGame == StatusGame.isPlaying);
		Assert.NotSame (before, gm.myQuestion);
		Assert.Equal ("Question 1", gm.txt_NumQuestion.text);
		Click (Wrong);
		Until (() => gm.pn_Popup_Result.activeSelf);
		// A second wrong answer in the same game goes to the result with no second offer.
		Assert.False (gm.pnHelp_WatchVideoReward.activeSelf);
	}

	[Fact]
	public void Reborn_CountingOutShowsTheResult () {
		GameManager gm = FirstQuestion ();
		Click (Wrong);
		Until (() => gm.pnHelp_WatchVideoReward.activeSelf);
		// 5.5 s more run the counter out to 0 and show the result.
		Engine.Step (5.5f);
		Assert.Equal ("0", gm.txtTimeCouter.text);
		Assert.True (gm.pn_Popup_Result.activeSelf);
		Key ();
		Assert.DoesNotContain ("pn_Popup_StopGame", Screen);
	}

	[Fact]
	public void HighScore_ShowsLoginPromptAndCloses () {
		GameManager gm = Launch ();
		Click ("HighScore");
		Assert.Contains ("pn_HighScore", Screen);
		Assert.Contains ("pn_Popup_LoginFB: Log in", Screen);
		Click ("Close");
		Assert.DoesNotContain ("pn_Popup_LoginFB", Screen);
		Click ("Exit");
		Assert.DoesNotContain ("pn_HighScore", Screen);
	}

	[Fact]
	public void MoreGameAndRateMe_OpenTheStore () {
		Launch ();
		Click ("MoreGame");
		Click ("RateMe");
		// The application stub writes Opening and the URL to standard output, which output
		// captures.
		Assert.Contains ("Opening https://play.google.com/store/apps/dev?id=", output.ToString ());
		Assert.Contains ("Opening https://play.google.com/store/apps/details?id=", output.ToString ());
	}

	[Fact]
	public void Exit_NoClosesYesQuitsAndSaves () {
		Launch ();
		Key ();
		Click ("No");
		Assert.DoesNotContain ("pn_Popup_StopGame", Screen);
		Key ();
		Click ("Yes");
		Assert.True (Engine.quit);
		Assert.NotEqual ("", PlayerPrefs.GetString ("LastDayOfPlay"));
	}

	[Fact]
	public void Escape_OnTheLanguageScreenIsItsOK () {
		Launch ();
		Click ("Language");
		Key ();
		Assert.Contains ("pn_Menu", Screen);
		Assert.DoesNotContain ("pn_Language", Screen);
	}

	[Fact]
	public void Background_TakesTheTimeAwayOffTheCountdown () {
		GameManager gm = FirstQuestion ();
		// Losing and regaining focus alone must neither stop the game nor take time off.
		Engine.Focus (false);
		Engine.Focus (true);
		Assert.Equal (StatusGame.isPlaying, gm.statusGame);
		float left = gm.numTimeCountDown;
		Engine.Pause (true);
		// Step runs no frames while paused, so these five seconds are ignored; only the 1.3 s of
		// real sleep can take one whole second off the count.
		Engine.Step (5);
		Thread.Sleep (1300);
		Engine.Pause (false);
		Assert.Equal (left - 1, gm.numTimeCountDown);
		Assert.Equal (StatusGame.isPlaying, gm.statusGame);
		Engine.Focus (false);
		Engine.Focus (true);
		Assert.Equal (left - 1, gm.numTimeCountDown);
	}

	[Fact]
	public void Background_LongerThanTheTimeLeftTimesOut () {
		GameManager gm = FirstQuestion ();
		// 29 s leave one second; 1.5 s away exceed it, so on return the count is 0 and the reborn
		// offer is up without another Step.
		Engine.Step (29);
		Engine.Pause (true);
		Thread.Sleep (1500);
		Engine.Pause (false);
		Assert.Equal ("0", gm.txtNumTimeCountDown.text);
		Assert.True (gm.pnHelp_WatchVideoReward.activeSelf);
	}

	[Fact]
	public void Effects_FollowTheirManagerAndThePoolIsHidden () {
		GameManager gm = FirstQuestion ();
		Assert.Equal (5, NewObjectPooled.THIS.objPoolings.Count);
		Assert.All (NewObjectPooled.THIS.objPoolings, o => Assert.False (o.activeSelf));
		Click (Right);
		Engine.Step (1.03f);
		GameObject particles = gm.effect_Dollar_Normal_Question.GetComponent<CFX_Manager> ().listFXs [0];
		Assert.True (particles.activeSelf);
		// activeSelf is the object's own flag, so the particles turn false only if the effect's
		// manager switches them off itself, not through the parent's deactivation.
		gm.effect_Dollar_Normal_Question.SetActive (false);
		Assert.False (particles.activeSelf);
	}

	[Fact]
	public void Save_SurvivesARestart () {
		GameManager gm = FirstQuestion ();
		AnswerRight ();
		Click ("Stop");
		Click ("Yes");
		Click ("OK");
		Click ("Language");
		Click ("French");
		Application.Quit ();
		Launch (false);
		// One right answer gave 100, French has id 3, and the tutorial stays done after the
		// restart.
		Assert.Equal (100, DatabaseManager.THIS.userInfor.highScore);
		Assert.Equal (3, DatabaseManager.THIS.userInfor.idLanguage);
		Assert.DoesNotContain ("pnTutorial_ButtonMenu", Screen);
		Assert.NotEqual ("", PlayerPrefs.GetString ("LastDayOfPlay"));
	}
}
