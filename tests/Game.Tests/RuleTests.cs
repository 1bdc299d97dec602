/*
 * Each test launches a fresh game through the Play helpers, clicks labelled buttons, steps the
 * engine, then checks GameManager fields, screen text or the captured error log. All tests share
 * GameManager.THIS and Play's static root and writers, so they rely on Play turning off parallel
 * test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The rules, branches and error paths the jobs rest on.
/// </summary>
public class RuleTests {
	[Fact]
	public void Poll_FavoursTheRightAnswerEarly_AndAfter5050GivesTheRemovedOnes0 () {
		GameManager gm = FirstQuestion ();
		Click ("5050");
		Click ("Audience");
		Engine.Step (1.1f);
		Assert.Equal (100, gm.sld_pnHelp_HoiKhanGia.Sum (s => s.value));
		Assert.True (gm.sld_pnHelp_HoiKhanGia [gm.numAnswer_Correct].value >= 70);
		foreach (int removed in gm.list5050) {
			Assert.Equal ("0%", gm.txtPercent_pnHelp_HoiKhanGia [removed].text);
		}
	}

	[Fact]
	public void Helper_SpeaksLessSurelyOnLaterSteps () {
		GameManager gm = FirstQuestion ();
		ClimbTo (5);
		Click ("Call");
		Click ("Helper1");
		Engine.Step (1.1f);
		Assert.Matches ("^I confirm that answer is [ABCD]$", gm.txtPnHelp_Call_CorrectAnswer.text);
	}

	[Fact]
	public void Milestone_GetsTheFireworkEffect () {
		GameManager gm = FirstQuestion ();
		ClimbTo (5);
		Click (Right);
		Engine.Step (1.03f);
		Assert.True (gm.effect_FireWork_TargetImportantQuestion.activeSelf);
	}

	[Fact]
	public void Input_IsIgnoredUntilTheCountdownRuns_AndASecondAnswerIsIgnored () {
		GameManager gm = Launch ();
		Click ("Play");
		Click ("OK");
		// The question label shows before the status turns to isPlaying, so these clicks land in
		// the gap before the countdown.
		Until (() => gm.txt_NumQuestion.text == "Question 1");
		Click ("Call");
		Click ("A");
		Assert.False (gm.pnHelp_Call.activeSelf);
		Assert.Equal (-1, gm.numAnswer_Chosen);
		Until (() => gm.statusGame == StatusGame.isPlaying);
		// The second click, on a wrong answer, must not replace the first choice.
		Click (Right);
		Click (Wrong);
		Assert.Equal (gm.numAnswer_Correct, gm.numAnswer_Chosen);
	}

	[Fact]
	public void NoAds_SkipsTheInterstitialAndFadesBackToTheMenu () {
		GameManager gm = FirstQuestion ();
		DatabaseManager.THIS.userInfor.isNoAds = true;
		Click ("Stop");
		Click ("Yes");
		Click ("OK");
		// Launch routes standard error into log, so the missing ad line shows no interstitial was
		// requested.
		Assert.DoesNotContain ("Ad: interstitial", log.ToString ());
		Assert.False (gm.pn_Menu.activeSelf);
		Engine.Step (0.5f);
		Assert.True (gm.pn_Menu.activeSelf);
	}

	[Fact]
	public void Menu_AfterAGameStartsClean () {
		GameManager gm = FirstQuestion ();
		Click ("5050");
		Click ("Call");
		Click ("Helper1");
		Click ("Stop");
		Click ("Yes");
		Click ("OK");
		// A time scale of 1 shows the finished game left nothing paused.
		Assert.Equal (1, Time.timeScale);
		Click ("Play");
		// Buttons disabled by the used helps must be enabled again in the new game.
		Assert.DoesNotContain ("(disabled)", Screen);
		Assert.Contains ("Step1 spr_Moccauhoi_macdinh", Screen);
		Assert.Equal (0, gm.numQuestion);
	}
}
