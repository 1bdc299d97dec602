/*
 * Runs a fifteen-question quiz from one singleton MonoBehaviour: the menu, a two-step tutorial,
 * timed questions, one-use help options, a reward-video second chance and the result popups. A
 * round moves through the public Event_ methods. A question is selected and the gameplay panel
 * appears, the four answer slots are filled, and a 30-second real-time countdown starts. A picked
 * answer is judged after a delay and leads either to the next step on the question bar or to the
 * video offer and the result popup. statusGame, isChosen and Time.timeScale are shared gates: the
 * answer and help buttons act only while statusGame is isPlaying, and help panels freeze time and
 * stop the countdown coroutine, which must be restarted when they close. ShowMenu is the reset
 * point that stops coroutines and tweens and clears every help flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using System;
using Random = UnityEngine.Random;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Singleton handle assigned in Awake; other scripts and this class reach the manager through
	/// it.
	/// </summary>
	public static GameManager THIS;
	/// <summary>
	/// Gate for the answer and help buttons, which act only while it is isPlaying; isTutorial also
	/// blocks Escape, and isWaiting covers the pauses between questions.
	/// </summary>
	public StatusGame statusGame;
	/// <summary>
	/// Slot index 0–3 of the picked answer, or -1 while nothing is picked for the current question;
	/// DelayChooseAnswer compares it with numAnswer_Correct.
	/// </summary>
	public int numAnswer_Chosen = -1;

	[Header ("Tutorial")]
	public GameObject objHand;
	public GameObject pnTutorial_Parent;
	public TutorialManager tutorialManager;
	public GameObject pnTutorial_ButtonMenu;
	/// <summary>
	/// Reused builder for the timer label, cleared with Length = 0 before each write.
	/// </summary>
	public StringBuilder sb_Question_TimeCountDown = new StringBuilder();

	[Header ("Sprite")]
	public ImageAnswers imageAnwsers;
	public static string[] NameAnimation_pnGameplay = new string[]{

		"pn_Gameplay_Anim_Appear",
		"pn_Gameplay_Anim_ShowAnswer"
	};

	public static string[] nameAnimation_PanelParent = new string[]{

		"PanelParent_Appear",
		"PanelParent_Disapear"
	};

	public static string[] nameAnimation_ImageName=new string[]{
		"anim_img_name_flip",
		"anim_img_name_idle"

	};

	/// <summary>
	/// Indexes as used here: 0 replays on Play when the panel is already active, 1 ends the
	/// milestone tour, 2 comes from the ready popup in tutorial state, 3 comes before each next
	/// question, and 4 follows the bar marker reaching the next step.
	/// </summary>
	public static string[] nameAnimation_PnHelp= new string[]{

		"pn_Help_Anim_Appear",
		"pn_Help_Anim_Appear_ButtonHelp",
		"pn_Help_Anim_Disappear_QuestionBar",
		"pn_Help_Anim_Appear_NextQuestion",
		"pn_Help_Anim_Disappear_QuestionBar_NextQuestion"
	};
	[Header ("Question")]
	public int numQuestion;
	/// <summary>
	/// Slot index 0–3 (A–D) where the correct answer was placed; the Event_Show_Answer methods set
	/// it.
	/// </summary>
	public int numAnswer_Correct;
	public int numLanguage;
	/// <summary>
	/// Shared builder for the question number, the question text and the answer labels; each write
	/// clears it first, so it keeps no value between calls.
	/// </summary>
	public StringBuilder sb_Question = new StringBuilder();
	/// <summary>
	/// True once an answer is picked for the current question; it blocks further picks and stops
	/// the share panel's close button from restarting the countdown.
	/// </summary>
	bool isChosen;
	/// <summary>
	/// Slots still on screen for this question. It drops to two after fifty-fifty, and
	/// Caculator_RandomAnswer uses that count to tell its two cases apart.
	/// </summary>
	public List<int> listAnswers;
	/// <summary>
	/// Wrong slots still on screen; the phone help picks a wrong letter from it, and the audience
	/// help reads its first entry in the two-answer case.
	/// </summary>
	public List<int> listAnswers_Incorrect;
	Coroutine coDelay_TimeCountDown;
	public Question myQuestion;
	Coroutine coDelay_EventShowQuestion;
	public GameObject objFireWork;
	public Animator pn_Gameplay;
	public Text txt_NumQuestion;
	public Text txt_ContentQuestion;
	public List<Text> listTxtAnswers;
	public Text txtNumTimeCountDown;
	/// <summary>
	/// Seconds left on the current question, as a float. ShowQuestion and Event_Show_TimeCountDown
	/// set it to 30, and Delay_TimeCountDown and GoToMaximize lower it.
	/// </summary>
	public float numTimeCountDown;
	public Image imgTimeCountDown_Fill;

	/// <summary>
	/// Maps a screen slot to an index in myQuestion.array_Answers: slot A shows
	/// array_Answers[listAnswer_Random[0]], so the on-screen order follows this list.
	/// </summary>
	List<int> listAnswer_Random;
	public List<Image> listImgAnswers;
	public Coroutine coDelay_CorrectAnswer;
	public GameObject objAudienceClapping;
	public Image imgBg_Effect_Light1;
	public Image imgBg_Effect_Light2;
	public Image imgBg_Effect_Light_Step;

	[Header ("Popup")]
	public Text txtContenPopup_Result;
	public GameObject pn_Popup_Ready;
	public GameObject pn_Popup_StopGame;
	public GameObject pn_Popup_Result;
	public StringBuilder sb_Popup = new StringBuilder();

	public GameObject objButton_StopGame;
	public GameObject objButton_ExitGame;
	public Text txtContent_Popup_StopGame;

	[Header ("Menu")]
	public CanvasGroup canvasGroup_PanelParent;
	public Animator anim_Image_Name;
	public GameObject pn_Menu;
	public GameObject pn_Language;
	public List<GameObject> listObj_Languages;

	[Header ("Pn_Help")]
	public Animator pn_Help;
	/// <summary>
	/// isTutorial from the menu and Play until Event_IncreaseQuestion sets isReady; it decides
	/// which animation the ready popup's OK plays.
	/// </summary>
	public Status_PnHelp pn_Help_Status;
	/// <summary>
	/// Help buttons by the index this class uses: 0 call helper, 1 HoiKhanGia, 2 fifty-fifty, 3
	/// change question, 4 share. Each is made non-interactable once used, and ShowMenu re-enables
	/// them all.
	/// </summary>
	public Button[] buttonPn_Help;
	/// <summary>
	/// Index 0 is a marker image that tweens between steps; indices 1–15 are the question steps, so
	/// the list needs at least 16 entries.
	/// </summary>
	public List<Image> listImage_QuestionBars;
	public GameObject imgQuestion_Tutorial;
	public GameObject imgQuestion_Tutorial_NextQuestion;
	public ImageQuestions imgQuestions;
	Sequence mySequence;
	public Coroutine coDelay_pnHelp;
	public Coroutine coDelay_NextQuestion;

	public GameObject pnHelp_Call;
	public GameObject pnHelp_Call_RootPostion_Helper;
	public Button[] btnPnHelp_Call_Helper;
	public GameObject pnHelp_Call_BoxAnswer;
	public Text txtPnHelp_Call_CorrectAnswer;
	/// <summary>
	/// The boolChosen_ flags mark a help as used for the current game; ShowMenu clears all of them.
	/// </summary>
	public bool boolChosen_PnHelp_Call;

	public GameObject pnHelp_HoiKhanGia;
	public Slider[] sld_pnHelp_HoiKhanGia;
	public Text[] txtPercent_pnHelp_HoiKhanGia;
	public Button btnOK_pnHelp_HoiKhanGia;
	Coroutine coDelay_pnHelp_HoiKhanGia;
	public bool boolChosen_PnHelp_HoiKhanGia;

	public bool boolChosen_PnHelp_ChangeOtherQuestion;
	public bool boolChosen_PnHelp_ShareFacebook;

	public GameObject pnHelp_ShareFacebook;
	public GameObject objButtonCloseHighScore;
	public GameObject objButtonScreenShoot;
	public GameObject objButtonInviteFacebook;

	public GameObject pnHelp_WatchVideoReward;
	public bool boolChosen_PnHelp_RewardVideo;
	public Text txtTimeCouter;
	/// <summary>
	/// Steps left on the reborn video offer; 0 means no offer is counting, which DelayCloseVideo
	/// checks.
	/// </summary>
	public int numTimeCouter;
	public StringBuilder sb_TimeCouter = new StringBuilder();
	public Coroutine coDelay_TimeCouter;
	public Coroutine coDelay_CloseVideo;

	public bool boolChosen_PnHelp_5050;
	/// <summary>
	/// The two wrong slots that fifty-fifty removes; they are chosen when the correct slot is
	/// shown.
	/// </summary>
	public List<int> list5050;
	/// <summary>
	/// Counts focus gains, the one at startup included; GoToMaximize needs at least two before it
	/// adjusts the timer.
	/// </summary>
	int focusCounter;
	int pauseCounter = 0;
	/// <summary>
	/// Time of the last pause; DateTime.MinValue means no pause is waiting to be counted.
	/// </summary>
	DateTime lastMinimize;
	double minimizedSeconds;

	[Header ("HighScore")]
	public GameObject pn_HighScore;
	public GameObject pn_Popup_LoginFB;

	[Header ("")]
	public GameObject effect_Dollar_Normal_Question;
	public GameObject effect_FireWork_TargetImportantQuestion;
	public Text txtNotification;
	public GameObject objIconGame;

	/// <summary>
	/// Sets the singleton in Awake so other scripts can use THIS from their Start, and enters the
	/// tutorial if it was never finished.
	/// </summary>
	void Awake(){
		THIS = this;
		TutorialStart ();
	}

	/// <summary>
	/// Hides the loading text if the loading scene object exists, then opens the menu, which also
	/// resets all round state.
	/// </summary>
	void Start () {
		if (LoadingbarStartScene.THIS != null) {
			LoadingbarStartScene.THIS.SetActiveTextLoading ();
		}
		ShowMenu ();
	}
		
	/// <summary>
	/// Escape is also what the Android back key reports in Unity, so both keys reach Button_Escape.
	/// </summary>
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Button_Escape ();
		}
	}

	public void Button_Escape(){
		// Escape is ignored while the tutorial runs so the player cannot leave the highlighted
		// steps, and behind the result popup, whose game is already paid.
		if (statusGame == StatusGame.isTutorial || pn_Popup_Result.activeInHierarchy) {
			return;
		}
		// The gameplay and help panels are checked first, so Escape during a round asks to stop;
		// on the language screen it confirms the choice, and on the menu it asks to exit.
		if (pn_Gameplay.gameObject.activeInHierarchy ||
			pn_Help.gameObject.activeInHierarchy) {
			Button_StopGame ();
		} else if (pn_Language.activeInHierarchy) {
			Button_Language_OK ();
		} else if (pn_Menu.activeInHierarchy) {
			Show_PopupExitGame ();
		}
	}
		
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 when the key is absent, so a fresh install counts as not
	/// complete until Tutorial_Step_1_Done stores 1.
	/// </summary>
	bool Tutorial_NotComplete(){
		if (PlayerPrefs.GetInt (PlayerPrefString.pps_FirstPlay) == 0) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// The steps run in order: step 0 starts here from Awake, Button_Menu_Language ends it,
	/// Button_Language_OK starts step 1, and Button_Menu_Play ends step 1 and stores the flag.
	/// </summary>
	public void TutorialStart(){
		if (Tutorial_NotComplete ()) {
			Tutorial_Step_0 ();
			statusGame = StatusGame.isTutorial;
		}
	}

	/// <summary>
	/// idTutCur moves from 0 to 1 here, so step 0 starts once, and Tutorial_Step_1 requires
	/// idTutCur to be 1.
	/// </summary>
	public void Tutorial_Step_0(){
		if (tutorialManager.idTutCur == 0 && 
			Tutorial_NotComplete () == true) {
			tutorialManager.idTutCur = 1;
			tutorialManager.tutorialList [0].SetNewParentHighlight (pnTutorial_ButtonMenu);
		}
	}

	public void Tutorial_Step_0_Done(){
		if (Tutorial_NotComplete () == true) {
			tutorialManager.tutorialList [0].ResetElement ();
		}
	}

	public void Tutorial_Step_1(){
		if (tutorialManager.idTutCur == 1 && 
			Tutorial_NotComplete () == true) {
			tutorialManager.tutorialList [1].SetNewParentHighlight (pnTutorial_ButtonMenu);
		}
	}

	public void Tutorial_Step_1_Done(){
		if (Tutorial_NotComplete () == true) {
			tutorialManager.tutorialList [1].ResetElement ();
			// Storing 1 ends the tutorial for good, so TutorialStart skips it on later launches;
			// leaving isTutorial also lets Escape work again.
			PlayerPrefs.SetInt (PlayerPrefString.pps_FirstPlay, 1);
			statusGame = StatusGame.isWaiting;
		}
	}

	/// <summary>
	/// The exit and stop popups share one panel and one text; swapping the two confirm buttons
	/// decides whether OK quits the app or ends the round.
	/// </summary>
	public void Show_PopupExitGame(){
		pn_Popup_StopGame.SetActive (true);
		sb_Popup.Length = 0;
		sb_Popup.Append ("Do you want to exit the game?");
		txtContent_Popup_StopGame.text = sb_Popup.ToString ();
		objButton_StopGame.SetActive (false);
		objButton_ExitGame.SetActive (true);
	}

	public void Show_PopupStopGame(){
		pn_Popup_StopGame.SetActive (true);
		sb_Popup.Length = 0;
		sb_Popup.Append ("Do you want to stop the game?");
		txtContent_Popup_StopGame.text = sb_Popup.ToString ();
		objButton_ExitGame.SetActive (false);
		objButton_StopGame.SetActive (true);
	}

	public void Button_Popup_ExitGame_OK(){
		Application.Quit ();
	}

	public void Button_Popup_ExitGame_Cancel(){
		pn_Popup_StopGame.SetActive (false);

		objButton_StopGame.SetActive (false);
		objButton_ExitGame.SetActive (false);
	}

	/// <summary>
	/// Returns to the main menu and resets the round. Coroutines and all DOTween tweens are
	/// stopped, the help flags and the fifty-fifty list are cleared, the help buttons become
	/// interactable, numQuestion goes back to 0, and the time scale goes back to 1 after any popup
	/// that froze it.
	/// </summary>
	public void ShowMenu(){
		HandleFireBase.THIS.LogCurrentScreen ("Screen_MainMenu", "main");
		SoundManager.THIS.Sound_Menu ();
		objAudienceClapping.SetActive (false);
		ResetLighting_Effect ();
		anim_Image_Name.Play (nameAnimation_ImageName [0]);
		DisableFireWork ();
		numAnswer_Chosen = -1;
		DatabaseManager.THIS.LoadDataQuestion ();
		numLanguage = DatabaseManager.THIS.userInfor.idLanguage;
		FBScript.THIS.ResetShare();
		pn_HighScore.SetActive (false);
		canvasGroup_PanelParent.alpha = 1;
		Hide_Popup ();
		if (coDelay_CloseVideo != null) {
			StopCoroutine (coDelay_CloseVideo);
		}
		// statusGame becomes isWaiting only when the tutorial is done, so a running tutorial keeps
		// its isTutorial state through the menu.
		if (Tutorial_NotComplete () == false) {
			statusGame = StatusGame.isWaiting;
		}
		// StopAllCoroutines ends every coroutine started by this component, including the
		// countdown, the reborn counter and the bar animations.
		StopAllCoroutines ();
		if (coDelay_pnHelp != null) {
			StopCoroutine (coDelay_pnHelp);
		}
		if (coDelay_pnHelp_HoiKhanGia != null) {
			StopCoroutine (coDelay_pnHelp_HoiKhanGia);
		}
		if (coDelay_TimeCountDown != null) {
			StopCoroutine (coDelay_TimeCountDown);
		}
		if (coDelay_NextQuestion != null) {
			StopCoroutine (coDelay_NextQuestion);
		}
		if (coDelay_CorrectAnswer != null) {
			StopCoroutine (coDelay_CorrectAnswer);
		}
		if (coDelay_EventShowQuestion != null) {
			StopCoroutine (coDelay_EventShowQuestion);
		}
		if (coDelay_TimeCouter != null) {
			StopCoroutine (coDelay_TimeCouter);
		}
		boolChosen_PnHelp_Call = false;
		pnHelp_Call.SetActive (false);
		boolChosen_PnHelp_HoiKhanGia = false;
		pnHelp_HoiKhanGia.SetActive (false);
		boolChosen_PnHelp_RewardVideo = false;
		pnHelp_WatchVideoReward.SetActive (false);
		boolChosen_PnHelp_5050 = false;
		list5050.Clear ();
		boolChosen_PnHelp_ChangeOtherQuestion = false;
		boolChosen_PnHelp_ShareFacebook = false;
		pnHelp_ShareFacebook.SetActive (false);
		GoogleMobileAdsDemoScript.THIS.Show_Banner ();
		SetEnable_OtherFacebookScreenShoot ();
		objIconGame.SetActive (false);

		Time.timeScale = 1;
		isChosen = false;
		DOTween.KillAll ();
		// Bars from 1 onward are repainted: multiples of 5 (5, 10, 15) get spr_Moccauhoi_quantrong
		// and the rest spr_Moccauhoi_macdinh. Index 0 is skipped because it is the moving marker.
		for (int n = 1; n < listImage_QuestionBars.Count; n++) {
			if (n % 5 != 0) {
				listImage_QuestionBars [n].sprite = imgQuestions.spr_Moccauhoi_macdinh;
			} else {
				listImage_QuestionBars [n].sprite = imgQuestions.spr_Moccauhoi_quantrong;
			}
		}
		numQuestion = 0;
		// The marker is hidden and parked at the tutorial image's position, which is where its
		// first tween starts from.
		listImage_QuestionBars [0].gameObject.SetActive (false);
		listImage_QuestionBars [0].gameObject.transform.position = imgQuestion_Tutorial.transform.position;

		pn_Help.gameObject.SetActive (false);
		pn_Help_Status = Status_PnHelp.isTutorial;

		for (int n = 0; n < buttonPn_Help.Length; n++) {
			buttonPn_Help [n].interactable = true;
		}
		pn_Menu.gameObject.SetActive (true);
		pn_Gameplay.gameObject.SetActive (false);
	}

	/// <summary>
	/// Undoes the frozen red lights that a wrong answer leaves: colours go back to white and the
	/// animators run again. The step light's animator is found on a parent.
	/// </summary>
	void ResetLighting_Effect(){
		
		imgBg_Effect_Light1.color = Color.white;
		imgBg_Effect_Light1.gameObject.GetComponent<Animator> ().enabled = true;

		imgBg_Effect_Light2.color = Color.white;
		imgBg_Effect_Light2.gameObject.GetComponent<Animator> ().enabled = true;

		imgBg_Effect_Light_Step.color = Color.white;
		imgBg_Effect_Light_Step.gameObject.transform.GetComponentInParent<Animator> ().enabled = true;
	}

	/// <summary>
	/// Shows the ready popup over the help panel and ends the tutorial. The help panel replays its
	/// first animation if it is already active and is activated otherwise. isTutorial makes the
	/// popup's OK play the intro animation.
	/// </summary>
	public void Button_Menu_Play(){
		HandleFireBase.THIS.LogEventWithString ("Button_Menu_Play");
		GoogleMobileAdsDemoScript.THIS.Request_Video ();
		Show_Popup_Ready ();
		Tutorial_Step_1_Done ();

		pn_Menu.SetActive (false);
		pn_Help.enabled = true;
		if (pn_Help.gameObject.activeInHierarchy) {
			pn_Help.Play (nameAnimation_PnHelp [0]);
		} else {
			pn_Help.gameObject.SetActive (true);
		}
		pn_Help_Status = Status_PnHelp.isTutorial;
	}

	public void Button_Menu_Language(){
		HandleFireBase.THIS.LogEventWithString ("Button_Menu_Language");
		Tutorial_Step_0_Done ();
		pn_Language.SetActive (true);
		pn_Menu.SetActive (false);
		GoogleMobileAdsDemoScript.THIS.Show_Banner ();

		UpdateListButtonLanguage ();
	}

	/// <summary>
	/// Of the first 11 entries, only the one at numLanguage stays active. The list needs at least
	/// 11 items, and numLanguage must be 0–10 for any entry to show.
	/// </summary>
	void UpdateListButtonLanguage(){
		for (int n = 0; n < 11; n++) {
			if (n == numLanguage) {
				listObj_Languages [n].SetActive (true);
			} else {
				listObj_Languages [n].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Stores the choice in userInfor and closes the screen through Button_Language_OK.
	/// </summary>
	public void Button_Language_Choose(int idLanguage){
		numLanguage = idLanguage;
		DatabaseManager.THIS.userInfor.idLanguage = numLanguage;
		UpdateListButtonLanguage ();
		Button_Language_OK ();
	}
	/// <summary>
	/// During the tutorial the screen goes straight back to the menu and step 1 starts. Afterwards
	/// interstitial 0 is shown, and this method does not itself return to the menu.
	/// TagManager.listLanguage needs an entry at numLanguage for the log name.
	/// </summary>
	public void Button_Language_OK(){
		HandleFireBase.THIS.LogEventWithFloat ("Screen_Language", "Button_" + TagManager.listLanguage [numLanguage], 1);
		if (Tutorial_NotComplete ()) {
			BackFromLanguage ();
			Tutorial_Step_1 ();
		} else {
			GoogleMobileAdsDemoScript.THIS.ShowInterstitial (0);
		}
	}

	/// <summary>
	/// Reloads the question data, then swaps the language screen for the menu.
	/// </summary>
	public void BackFromLanguage(){
		DatabaseManager.THIS.LoadDataQuestion ();
		pn_Language.SetActive (false);
		pn_Menu.SetActive (true);
	}

	public void Button_Menu_HighScore(){
		HandleFireBase.THIS.LogEventWithString ("Button_Menu_HighScore");
		pn_HighScore.SetActive (true);
		FBScript.THIS.UpdateGlobalLeaderboard ();
		FBScript.THIS.ClickSocial ();
	}

	public void Button_HighScore_Exit(){
		HandleFireBase.THIS.LogEventWithFloat ("Screen_HighScore", "Click_Exit", 1);
		pn_HighScore.SetActive (false);
	}

	public void Button_Menu_MoreGame(){
		HandleFireBase.THIS.LogEventWithString ("Button_Menu_MoreGame");
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}

	public void Button_Menu_RateMe(){
		HandleFireBase.THIS.LogEventWithString ("Button_Menu_RateGame");
		Application.OpenURL ("https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en");
	}

	/// <summary>
	/// Also hides both confirm buttons, so the shared stop/exit popup cannot reopen with the action
	/// from its last use.
	/// </summary>
	public void Hide_Popup(){
		pn_Popup_Result.SetActive (false);
		pn_Popup_Ready.SetActive (false);
		pn_Popup_StopGame.SetActive (false);
		pnHelp_WatchVideoReward.SetActive (false);
		objButton_ExitGame.SetActive (false);
		objButton_StopGame.SetActive (false);
	}

	/// <summary>
	/// Leaves the ready popup as the only one of the four popups that is visible.
	/// </summary>
	public void Show_Popup_Ready(){
		pn_Popup_Ready.SetActive (true);
		pn_Popup_Result.SetActive (false);
		pn_Popup_StopGame.SetActive (false);
		pnHelp_WatchVideoReward.SetActive (false);
	}

	/// <summary>
	/// Tweens are killed first, so a bar tween that is still running cannot move the marker after
	/// it is parked again below. The help panel then plays the intro animation ([2]) in tutorial
	/// state, or the next-question animation ([3]) with the question sound once
	/// Event_IncreaseQuestion has set isReady.
	/// </summary>
	public void Button_Popup_Ready_OK(){
		DOTween.KillAll ();
		HandleFireBase.THIS.LogEventWithFloat ("Screen_Popup_Ready", "Click_OK", 1);
		anim_Image_Name.Play (nameAnimation_ImageName [1]);
		if (coDelay_pnHelp != null) {
			StopCoroutine (coDelay_pnHelp);
		}
		if (pn_Help_Status == Status_PnHelp.isTutorial) {
			pn_Help.enabled = true;
			pn_Help.Play (nameAnimation_PnHelp [2]);
		} else if (pn_Help_Status == Status_PnHelp.isReady) {
			pn_Help.enabled = true;
			SoundManager.THIS.Sound_Question (numQuestion);

			pn_Help.Play (nameAnimation_PnHelp [3]);
		}
		if (coDelay_NextQuestion != null) {
			StopCoroutine (coDelay_NextQuestion);
		}
		Hide_Popup ();
		listImage_QuestionBars [0].gameObject.SetActive (false);
		listImage_QuestionBars [0].gameObject.transform.position = imgQuestion_Tutorial.transform.position;
	}
	public void Button_Popup_Ready_Cancel(){
		ShowMenu ();
		GoogleMobileAdsDemoScript.THIS.Request_Video ();
	}

	/// <summary>
	/// Ends the round: every stored coroutine handle is stopped and time is frozen. The parameter
	/// hides the field of the same name, so the message and score use the value passed in, not the
	/// current question.
	/// </summary>
	public void Show_Popup_Result(int numQuestion){
		if (coDelay_pnHelp != null) {
			StopCoroutine (coDelay_pnHelp);
		}
		if (coDelay_pnHelp_HoiKhanGia != null) {
			StopCoroutine (coDelay_pnHelp_HoiKhanGia);
		}
		if (coDelay_TimeCountDown != null) {
			StopCoroutine (coDelay_TimeCountDown);
		}
		if (coDelay_NextQuestion != null) {
			StopCoroutine (coDelay_NextQuestion);
		}
		if (coDelay_CorrectAnswer != null) {
			StopCoroutine (coDelay_CorrectAnswer);
		}
		if (coDelay_EventShowQuestion != null) {
			StopCoroutine (coDelay_EventShowQuestion);
		}
		if (coDelay_TimeCouter != null) {
			StopCoroutine (coDelay_TimeCouter);
		}
		Time.timeScale = 0;
		sb_Popup.Length = 0;
		// With 0 won, TagManager.listResults[0] is the whole message; with 1–14 the message is
		// "You have won" plus that entry; with 15 the congratulation and fireworks are added, and
		// SetActiveFireWork sets the time scale back to 1 so they can play.
		if (numQuestion == 0) {
			sb_Popup.Append (TagManager.listResults [numQuestion]);
		} else if (numQuestion < 15) {
			sb_Popup.Append ("You have won " + TagManager.listResults [numQuestion] + " USD.");
		} else {
			SetActiveFireWork ();
			sb_Popup.Append ("Congratulations! " + "You have won " + TagManager.listResults [numQuestion] + " USD.");
		}
			
		// The step's score is added to the stored high score, so scores accumulate across games
		// instead of keeping a maximum.
		DatabaseManager.THIS.userInfor.highScore += TagManager.listScores [numQuestion];
		FBScript.THIS.SetScore (DatabaseManager.THIS.userInfor.highScore);

		txtContenPopup_Result.text = sb_Popup.ToString ();
		pn_Popup_Ready.SetActive (false);
		pn_Popup_Result.SetActive (true);
		pn_Popup_StopGame.SetActive (false);
		pnHelp_WatchVideoReward.SetActive (false);
	}

	/// <summary>
	/// Shows interstitial 1; this method does not itself go back to the menu.
	/// </summary>
	public void Button_Popup_Result_OK(){
		HandleFireBase.THIS.LogEventWithFloat ("Screen_Popup_Result", "Click_OK", 1);
		GoogleMobileAdsDemoScript.THIS.ShowInterstitial (1);
	}

	/// <summary>
	/// Without the no-ads flag the menu is reset directly. With it, the panel parent's disappear
	/// animation plays instead and ShowMenu is not called here.
	/// </summary>
	public void BackToMenu(){
		if (!DatabaseManager.THIS.userInfor.isNoAds) {
			ShowMenu ();
			GoogleMobileAdsDemoScript.THIS.Request_Video ();
		} else {
			canvasGroup_PanelParent.GetComponent<Animator> ().Play (nameAnimation_PanelParent [1]);
		}
		DOTween.KillAll ();
		Hide_Popup ();
	}

	public void Show_Popup_StopGame(){
		Show_PopupStopGame ();
	}

	/// <summary>
	/// Stopping pays for the last question answered: on question 7 the player is paid for step 6,
	/// and before any question for step 0.
	/// </summary>
	public void Button_Popup_StopGame_OK(){
		HandleFireBase.THIS.LogEventWithFloat ("Screen_Popup_StopGame", "Click_OK", 1);
		if (numQuestion == 0) {
			Show_Popup_Result (0);
		} else {
			Show_Popup_Result (numQuestion - 1);
		}
	}

	/// <summary>
	/// The countdown uses real-time waits and the stop popup does not halt it, so it kept running
	/// while the popup was open.
	/// </summary>
	public void Button_Popup_StopGame_Cancel(){
		HandleFireBase.THIS.LogEventWithFloat ("Screen_Popup_StopGame", "Click_Cancel", 1);

		Time.timeScale = 1;
		pn_Popup_StopGame.SetActive (false);
	}

	/// <summary>
	/// Builds the current local time cut to whole seconds, stores its default string form under
	/// pps_LastDayOfPlay, and saves PlayerPrefs at once; the pause and quit handlers call it.
	/// </summary>
	public void SetLastTime()
	{
		DateTime nowDateTime = new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,DateTime.Now.Hour,DateTime.Now.Minute,DateTime.Now.Second);

		PlayerPrefs.SetString(PlayerPrefString.pps_LastDayOfPlay,nowDateTime.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Only the pause edge (true) is handled here; the return is handled by OnApplicationFocus.
	/// </summary>
	void OnApplicationPause(bool isGamePause)
	{
		if(isGamePause)
		{
			pauseCounter ++;
			Debug.Log("OnApplicationPause");
			GoToMinimize();
		}
	}

	void OnApplicationFocus(bool isGameFocus){
		if(isGameFocus)
		{
			focusCounter ++;
			Debug.Log("OnApplicationFocus");
			GoToMaximize();
		}
	}

	void OnApplicationQuit(){
		SetLastTime ();
	}

	public void GoToMinimize()
	{
		lastMinimize = DateTime.Now;
		SetLastTime ();
	}

	public void GoToMaximize()
	{
		// focusCounter also counts the first focus at startup, so at least two focus events are
		// needed before lastMinimize holds a real pause time. lastMinimize is cleared once its
		// time is taken, so a focus that comes back without a pause (a system dialog) takes none.
		int checkPauseTimes = 2;
		if (focusCounter >= checkPauseTimes && lastMinimize != DateTime.MinValue) {
			minimizedSeconds = DateTime.Now.Subtract (lastMinimize).TotalSeconds;
			lastMinimize = DateTime.MinValue;
			// If the app was away at least as long as the time left, the question times out the
			// same way Delay_TimeCountDown ends: 40 s away with 12 s left leads to the reborn
			// offer or the result. Open help panels are excluded because their timer was already
			// stopped.
			if (minimizedSeconds >= numTimeCountDown) {
				if (numTimeCountDown > 0 && 
					pn_Gameplay.gameObject.activeInHierarchy == true && 
					statusGame == StatusGame.isPlaying && 
					pnHelp_Call.activeInHierarchy == false &&
					pnHelp_HoiKhanGia.activeInHierarchy == false &&
					pnHelp_ShareFacebook.activeInHierarchy == false) {
					if (coDelay_TimeCountDown != null) {
						StopCoroutine (coDelay_TimeCountDown);
					}
					numTimeCountDown = 0;
					SoundManager.THIS.Sound_OutTime ();
					sb_Question_TimeCountDown.Length = 0;
					sb_Question_TimeCountDown.Append (0);
					txtNumTimeCountDown.text = sb_Question_TimeCountDown.ToString ();
					imgTimeCountDown_Fill.fillAmount = 0;
					statusGame = StatusGame.isWaiting;
					if(boolChosen_PnHelp_RewardVideo == false) {
						if (GoogleMobileAdsDemoScript.THIS.CheckVideo () == true) {
							Show_Popup_WatchVideo_Reborn ();
						} else {
							Button_Popup_WatchVideo_Cancel ();
						}
					}else{
						Button_Popup_WatchVideo_Cancel ();
					}
				}
			}
			else if(numTimeCountDown > 0 && pn_Gameplay.gameObject.activeInHierarchy == true && 
				statusGame == StatusGame.isPlaying && pnHelp_Call.activeInHierarchy == false &&
				pnHelp_HoiKhanGia.activeInHierarchy == false &&
				pnHelp_ShareFacebook.activeInHierarchy == false){
				// A shorter absence is taken off the clock in whole seconds: 12.3 s left and 5.9 s
				// away leaves 12.3 - 5 = 7.3 s, and a new countdown starts from there.
				if (coDelay_TimeCountDown != null) {
					StopCoroutine (coDelay_TimeCountDown);
				}
				//tru thoi gian
				numTimeCountDown = numTimeCountDown - (int)minimizedSeconds;
				sb_Question_TimeCountDown.Length = 0;
				sb_Question_TimeCountDown.Append (numTimeCountDown);
				txtNumTimeCountDown.text = sb_Question_TimeCountDown.ToString ();
				coDelay_TimeCountDown = StartCoroutine (Delay_TimeCountDown ());
			}
		}
	}

	/// <summary>
	/// Runs when the video closes. It restores the time scale, and after a short wait
	/// DelayCloseVideo resumes the reborn counter if steps remain and a video is still available;
	/// otherwise it shows the result. If Change_OtherQuestion_RewardVideo ran first, it has set
	/// numTimeCouter to 0, so nothing happens.
	/// </summary>
	public void Check_Close_VideoReward_Admob(){
		if (coDelay_CloseVideo != null) {
			StopCoroutine (coDelay_CloseVideo);
		}
		Time.timeScale = 1;
		coDelay_CloseVideo = StartCoroutine (DelayCloseVideo ());
	}

	IEnumerator DelayCloseVideo(){
		yield return Yielders.GetFloat (0.2f);
		if (numTimeCouter > 0) {
			if (GoogleMobileAdsDemoScript.THIS.CheckVideo () == true) {
				if (coDelay_TimeCouter != null) {
					StopCoroutine (coDelay_TimeCouter);
				}
				coDelay_TimeCouter = StartCoroutine (DelayCouter ());
			} else {
				Button_Popup_WatchVideo_Cancel ();
			}
		}
	}

	/// <summary>
	/// Offers a second chance after a timeout or a wrong answer. StopAllCoroutines also ends the
	/// bar animations and every other coroutine on this component before the counter starts again
	/// from 10.
	/// </summary>
	public void Show_Popup_WatchVideo_Reborn(){
		if (coDelay_TimeCountDown != null) {
			StopCoroutine (coDelay_TimeCountDown);
		}
		statusGame = StatusGame.isWaiting;
		StopAllCoroutines ();
		pnHelp_WatchVideoReward.SetActive (true);
		if (coDelay_TimeCouter != null) {
			StopCoroutine (coDelay_TimeCouter);
		}
		numTimeCouter = 10;
		coDelay_TimeCouter = StartCoroutine (DelayCouter ());
	}

	/// <summary>
	/// Shows numTimeCouter, then lowers it once per wait of GetFloat(0.5f): from 10 that is ten
	/// waits. At 0 the offer lapses and the result for the last question answered opens.
	/// </summary>
	IEnumerator DelayCouter(){
		sb_TimeCouter.Length = 0;
		sb_TimeCouter.Append (numTimeCouter);
		txtTimeCouter.text = sb_TimeCouter.ToString ();
		while (numTimeCouter > 0) {
			yield return Yielders.GetFloat (0.5f);
			numTimeCouter--;
			sb_TimeCouter.Length = 0;
			sb_TimeCouter.Append (numTimeCouter);
			txtTimeCouter.text = sb_TimeCouter.ToString ();
			yield return null;
		}
		Button_Popup_WatchVideo_Cancel ();
	}

	/// <summary>
	/// Freezes time and stops both counters while the reward video plays;
	/// Check_Close_VideoReward_Admob undoes the freeze.
	/// </summary>
	public void Button_Popup_WatchVideo_OK(){
		HandleFireBase.THIS.LogEventWithFloat ("Screen_WatchVideoReward", "Click_OK", 1);
		if (coDelay_TimeCouter != null) {
			StopCoroutine (coDelay_TimeCouter);
		}
		if (coDelay_TimeCountDown != null) {
			StopCoroutine (coDelay_TimeCountDown);
		}
		Time.timeScale = 0;
		GoogleMobileAdsDemoScript.THIS.ShowRewardBasedVideo (0);
	}

	/// <summary>
	/// Second chance after the reward video. The flag makes the next timeout or wrong answer in
	/// this game go straight to the result, and the zeroed counter stops DelayCloseVideo from
	/// restarting. A replacement question for the same step comes from
	/// Help_ChangeQuestion_RewardVideo, and the gameplay panel is replayed or activated as in
	/// Event_Appear_PnGameplay.
	/// </summary>
	public void Change_OtherQuestion_RewardVideo(){
		Hide_Popup ();
		Time.timeScale = 1;
		numTimeCouter = 0;
		boolChosen_PnHelp_RewardVideo = true;
		ResetQuestion ();
		if (coDelay_pnHelp != null) {
			StopCoroutine (coDelay_pnHelp);
		}
		if (coDelay_pnHelp_HoiKhanGia != null) {
			StopCoroutine (coDelay_pnHelp_HoiKhanGia);
		}
		if (coDelay_TimeCountDown != null) {
			StopCoroutine (coDelay_TimeCountDown);
		}
		if (coDelay_NextQuestion != null) {
			StopCoroutine (coDelay_NextQuestion);
		}
		if (coDelay_CorrectAnswer != null) {
			StopCoroutine (coDelay_CorrectAnswer);
		}
		pnHelp_WatchVideoReward.SetActive (false);
		myQuestion = DatabaseManager.THIS.Help_ChangeQuestion_RewardVideo (numQuestion);
		if (pn_Gameplay.gameObject.activeInHierarchy == true) {
			pn_Gameplay.Play (NameAnimation_pnGameplay [0]);
		} else {
			pn_Gameplay.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Ends the offer and shows the result for the last question answered, numQuestion - 1.
	/// </summary>
	public void Button_Popup_WatchVideo_Cancel(){
		HandleFireBase.THIS.LogEventWithFloat ("Screen_WatchVideoReward", "Click_Cancel", 1);
		if (coDelay_TimeCouter != null) {
			StopCoroutine (coDelay_TimeCouter);
		}
		numTimeCouter = 0;
		Hide_Popup ();
		if (coDelay_TimeCountDown != null) {
			StopCoroutine (coDelay_TimeCountDown);
		}
		Show_Popup_Result (numQuestion - 1);
	}

	/// <summary>
	/// The flag that blocks reuse is set only when a helper is chosen; opening the panel disables
	/// the help button instead.
	/// </summary>
	public void Button_Help_Call(){
		if (statusGame == StatusGame.isPlaying) {
			if (boolChosen_PnHelp_Call == false) {
				SoundManager.THIS.Sound_Button ();
				Show_PnHelp_Call ();
			}
		}
	}

	/// <summary>
	/// Freezes time and the countdown. It then resets the three helper buttons' offsets to zero so
	/// each fills its anchors again after an earlier tween moved it. The answer box stays hidden
	/// until the chosen helper arrives.
	/// </summary>
	public void Show_PnHelp_Call(){
		buttonPn_Help [0].interactable = false;

		Time.timeScale = 0;
		if (coDelay_TimeCountDown != null) {
			StopCoroutine (coDelay_TimeCountDown);
		}
		pnHelp_Call.SetActive (true);
		pnHelp_Call_BoxAnswer.SetActive (false);
		for (int n = 0; n < 3; n++) {
			btnPnHelp_Call_Helper [n].gameObject.SetActive (true);
			btnPnHelp_Call_Helper [n].GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			btnPnHelp_Call_Helper [n].GetComponent<RectTransform> ().offsetMax = Vector2.zero;
		}

	}

	public void Button_PnHelp_Call_OK(){
		HandleFireBase.THIS.LogEventWithFloat ("Screen_Call_Helper", "Click_OK", 1);
		Time.timeScale = 1;
		if (coDelay_TimeCountDown != null) {
			StopCoroutine (coDelay_TimeCountDown);
		}
		coDelay_TimeCountDown = StartCoroutine (Delay_TimeCountDown ());
		pnHelp_Call.SetActive (false);
		DOTween.KillAll ();
	}

	/// <summary>
	/// Only the first pick counts: the hint text is set, the other two helpers are hidden, and the
	/// chosen one tweens to the root position. The three cases differ only in which index is kept.
	/// </summary>
	public void Button_PnHelp_Call_ChooseHelper(int idHelper){
		if (boolChosen_PnHelp_Call == false) {
			HandleFireBase.THIS.LogEventWithString ("Button_Call_Helper");
			boolChosen_PnHelp_Call = true;
			switch (idHelper) {
			case 0:
				RandomTextAnswer ();
				btnPnHelp_Call_Helper [1].gameObject.SetActive (false);
				btnPnHelp_Call_Helper [2].gameObject.SetActive (false);
				MoveButton_PnHelp_Call_0 (btnPnHelp_Call_Helper [0].gameObject);
				break;
			case 1:
				RandomTextAnswer ();
				btnPnHelp_Call_Helper [0].gameObject.SetActive (false);
				btnPnHelp_Call_Helper [2].gameObject.SetActive (false);
				MoveButton_PnHelp_Call_1 (btnPnHelp_Call_Helper [1].gameObject);
				break;
			case 2:
				RandomTextAnswer ();
				btnPnHelp_Call_Helper [1].gameObject.SetActive (false);
				btnPnHelp_Call_Helper [0].gameObject.SetActive (false);
				MoveButton_PnHelp_Call_2 (btnPnHelp_Call_Helper [2].gameObject);
				break;
			}
		}
	}

	void RandomTextAnswer(){
		string s = string.Empty;
		bool isHelperRight = false;
		int numRandom = Random.Range (0, 100);
		if (numRandom > (numQuestion - 1) * 3) {
			isHelperRight = true;
		}
		string txt_Happy = string.Empty;
		int numHappy = 100 - (numQuestion - 1) * 3;
		if (numHappy > 90) {
			txt_Happy = "I'm sure the answer is";
		} else if (numHappy <= 90 && numHappy > 80) {
			txt_Happy = "I confirm that answer is";
		} else if (numHappy <= 80 && numHappy > 70) {
			txt_Happy = "I believe the answer is";
		} else if (numHappy <= 70) {
			txt_Happy = "I think the answer is";
		}
		string correctAnswer = TagManager.listAnswerLetters [numAnswer_Correct];
		// The wrong letter comes from listAnswers_Incorrect, so after fifty-fifty it is the one
		// wrong slot left.
		int n = Random.Range (0, listAnswers_Incorrect.Count);
		string incorrectAnswer = TagManager.listAnswerLetters [listAnswers_Incorrect [n]];
		if (isHelperRight == true) {
			s = txt_Happy + " " + correctAnswer;
		} else {
			s = txt_Happy + " " + incorrectAnswer;
		}
		txtPnHelp_Call_CorrectAnswer.text = s;
	}

	/// <summary>
	/// SetUpdate(true) runs the tween on unscaled time, because the panel froze Time.timeScale to
	/// 0. The answer box appears when the one-second move ends.
	/// </summary>
	public void MoveButton_PnHelp_Call_0(GameObject obj){
		Sequence mySequence = DOTween.Sequence ();
		mySequence.SetUpdate (true);
		mySequence.Append (btnPnHelp_Call_Helper[0].transform.DOMove (pnHelp_Call_RootPostion_Helper.transform.position, 1)).OnComplete(()=>{
			pnHelp_Call_BoxAnswer.gameObject.SetActive (true);
		});
	}

	public void MoveButton_PnHelp_Call_1(GameObject obj){
		Sequence mySequence = DOTween.Sequence ();
		mySequence.SetUpdate (true);
		mySequence.Append (btnPnHelp_Call_Helper[1].transform.DOMove (pnHelp_Call_RootPostion_Helper.transform.position, 1)).OnComplete(()=>{
			pnHelp_Call_BoxAnswer.gameObject.SetActive (true);
		});
	}

	public void MoveButton_PnHelp_Call_2(GameObject obj){
		Sequence mySequence = DOTween.Sequence ();
		mySequence.SetUpdate (true);
		mySequence.Append (btnPnHelp_Call_Helper[2].transform.DOMove (pnHelp_Call_RootPostion_Helper.transform.position, 1)).OnComplete(()=>{
			pnHelp_Call_BoxAnswer.gameObject.SetActive (true);
		});
	}

	public void Button_Help_HoiKhanGia(){
		if (statusGame == StatusGame.isPlaying) {
			Show_pnHelp_HoiKhanGia ();
		}
	}

	/// <summary>
	/// Marks the help as used before anything else, freezes time and the countdown, and fills the
	/// bars after DelayRandomAnswer's wait.
	/// </summary>
	public void Show_pnHelp_HoiKhanGia(){
		if (!boolChosen_PnHelp_HoiKhanGia) {
			HandleFireBase.THIS.LogEventWithString ("Button_Ask_Audience");
			SoundManager.THIS.Sound_Button ();
			boolChosen_PnHelp_HoiKhanGia = true;
			buttonPn_Help [1].interactable = false;

			Time.timeScale = 0;
			if (coDelay_TimeCountDown != null) {
				StopCoroutine (coDelay_TimeCountDown);
			}
			pnHelp_HoiKhanGia.SetActive (true);

			coDelay_pnHelp = StartCoroutine (DelayRandomAnswer ());
		}
	}
	/// <summary>
	/// Clears all four bars and hides OK for one real-time second. That second passes even at time
	/// scale 0, so the panel cannot be dismissed before the bars are drawn.
	/// </summary>
	IEnumerator DelayRandomAnswer(){
		for (int n = 0; n < 4; n++) {
			sld_pnHelp_HoiKhanGia [n].value = 0;
			txtPercent_pnHelp_HoiKhanGia [n].text = string.Empty;
		}
		btnOK_pnHelp_HoiKhanGia.gameObject.SetActive (false);
		yield return new WaitForSecondsRealtime (1);
		btnOK_pnHelp_HoiKhanGia.gameObject.SetActive (true);
		Caculator_RandomAnswer ();
	}

	/// <summary>
	/// The correct slot gets randomHappy, a roll of 0–29 plus (15 - numQuestion) * 5, and the rest
	/// of 100 is split into three wrong shares, so the shares sum to 100. Question 10 with a roll
	/// of 10: 25 + 10 = 35; answer1 comes from 0–64, say 40; answer2 from 0–24, say 5; answer3 =
	/// 20. On question 1 the correct share is 70–99.
	/// </summary>
	public void Caculator_RandomAnswer(){
		int randomHappy = Random.Range (0, 30) + (15 - numQuestion) * 5;
		int randomAnswer1 = Random.Range (0, 100 - randomHappy);
		int randomAnswer2 = Random.Range (0, 100 - randomHappy - randomAnswer1);
		int randomAnswer3 = 100 - randomHappy - randomAnswer1 - randomAnswer2;
		// After fifty-fifty two slots remain: the wrong one gets answer1 + answer2 and the correct
		// one gets randomHappy + answer3, which is 45% against 55% with the numbers above. The
		// removed slots show 0%.
		if (listAnswers.Count == 2) {
			randomAnswer1 = randomAnswer1 + randomAnswer2;
			randomHappy = randomHappy + randomAnswer3;
			randomAnswer2 = 0;
			randomAnswer3 = 0;
			for (int n = 0; n < 4; n++) {
				if (n == listAnswers_Incorrect [0]) {
					sld_pnHelp_HoiKhanGia [n].value = randomAnswer1;
					txtPercent_pnHelp_HoiKhanGia [n].text = randomAnswer1 + "%";
				} else if (n != listAnswers_Incorrect [0] &&
				         n != numAnswer_Correct) {
					sld_pnHelp_HoiKhanGia [n].value = 0;
					txtPercent_pnHelp_HoiKhanGia [n].text = "0%";
				} else if (n != listAnswers_Incorrect [0] &&
				         n == numAnswer_Correct) {
					sld_pnHelp_HoiKhanGia [n].value = randomHappy;
					txtPercent_pnHelp_HoiKhanGia [n].text = randomHappy + "%";
				}
			}
		} else if(listAnswers.Count > 2){
			if (numAnswer_Correct == 0) {
				sld_pnHelp_HoiKhanGia [0].value = randomHappy;
				txtPercent_pnHelp_HoiKhanGia [0].text = randomHappy + "%";
				sld_pnHelp_HoiKhanGia [1].value = randomAnswer1;
				txtPercent_pnHelp_HoiKhanGia [1].text = randomAnswer1 + "%";
				sld_pnHelp_HoiKhanGia [2].value = randomAnswer2;
				txtPercent_pnHelp_HoiKhanGia [2].text = randomAnswer2 + "%";
				sld_pnHelp_HoiKhanGia [3].value = randomAnswer3;
				txtPercent_pnHelp_HoiKhanGia [3].text = randomAnswer3 + "%";
			} else if (numAnswer_Correct == 1) {
				sld_pnHelp_HoiKhanGia [1].value = randomHappy;
				txtPercent_pnHelp_HoiKhanGia [1].text = randomHappy + "%";
				sld_pnHelp_HoiKhanGia [0].value = randomAnswer1;
				txtPercent_pnHelp_HoiKhanGia [0].text = randomAnswer1 + "%";	
				sld_pnHelp_HoiKhanGia [2].value = randomAnswer2;
				txtPercent_pnHelp_HoiKhanGia [2].text = randomAnswer2 + "%";
				sld_pnHelp_HoiKhanGia [3].value = randomAnswer3;
				txtPercent_pnHelp_HoiKhanGia [3].text = randomAnswer3 + "%";
			} else if (numAnswer_Correct == 2) {	
				sld_pnHelp_HoiKhanGia [2].value = randomHappy;	
				txtPercent_pnHelp_HoiKhanGia [2].text = randomHappy + "%";
				sld_pnHelp_HoiKhanGia [1].value = randomAnswer1;
				txtPercent_pnHelp_HoiKhanGia [1].text = randomAnswer1 + "%";
				sld_pnHelp_HoiKhanGia [0].value = randomAnswer2;
				txtPercent_pnHelp_HoiKhanGia [0].text = randomAnswer2 + "%";
				sld_pnHelp_HoiKhanGia [3].value = randomAnswer3;
				txtPercent_pnHelp_HoiKhanGia [3].text = randomAnswer3 + "%";
			} else if (numAnswer_Correct == 3) {
				sld_pnHelp_HoiKhanGia [3].value = randomHappy;
				txtPercent_pnHelp_HoiKhanGia [3].text = randomHappy + "%";
				sld_pnHelp_HoiKhanGia [1].value = randomAnswer1;
				txtPercent_pnHelp_HoiKhanGia [1].text = randomAnswer1 + "%";
				sld_pnHelp_HoiKhanGia [2].value = randomAnswer2;
				txtPercent_pnHelp_HoiKhanGia [2].text = randomAnswer2 + "%";
				sld_pnHelp_HoiKhanGia [0].value = randomAnswer3;
				txtPercent_pnHelp_HoiKhanGia [0].text = randomAnswer3 + "%";
			}
		}
	}

	/// <summary>
	/// Restores the time scale and starts a new countdown coroutine from the seconds left, since
	/// the old one was stopped when the panel opened.
	/// </summary>
	public void Button_pnHelp_HoiKhanGia_OK(){
		HandleFireBase.THIS.LogEventWithFloat ("Screen_Popup_AskAudience", "Click_OK", 1);
		Time.timeScale = 1;
		if (coDelay_TimeCountDown != null) {
			StopCoroutine (coDelay_TimeCountDown);
		}
		coDelay_TimeCountDown = StartCoroutine (Delay_TimeCountDown ());
		pnHelp_HoiKhanGia.SetActive (false);
	}

	/// <summary>
	/// Returns two distinct random values in 0..n-1 that both differ from oldValue; oldValue 1 with
	/// n 4 can give [0, 3] or [3, 2]. It needs n of at least 3 to find two such values, or the loop
	/// does not end.
	/// </summary>
	public static List<int> RandomNotSameOldValue(int oldValue, int n) {
		List<int> arr = new List<int>();
		int rand = Random.Range(0, n);
		while (arr.Count < 2) {
			rand = Random.Range(0, n);
			if(!arr.Contains(rand) && rand != oldValue) {
				arr.Add(rand);
			}
		}
		return arr;
	}

	/// <summary>
	/// Uses list5050, set when the correct slot was shown. Removing these slots from both lists
	/// makes the audience help switch to its two-answer case and the phone help pick the remaining
	/// wrong letter; the slots are blanked to their letter and their buttons disabled.
	/// </summary>
	public void Button_Help_5050(){
		if (statusGame == StatusGame.isPlaying) {
			if (boolChosen_PnHelp_5050 == false) {
				HandleFireBase.THIS.LogEventWithString ("Button_5050");
				SoundManager.THIS.Sound_Button ();
				boolChosen_PnHelp_5050 = true;
				buttonPn_Help [2].interactable = false;

				listAnswers.Remove (list5050 [0]);
				listAnswers.Remove (list5050 [1]);
				listAnswers_Incorrect.Remove (list5050 [0]);
				listAnswers_Incorrect.Remove (list5050 [1]);
				ResetTextAnswer (list5050 [0]);
				ResetTextAnswer (list5050 [1]);
				listImgAnswers [list5050 [0]].gameObject.GetComponent<Button> ().interactable = false;
				listImgAnswers [list5050 [1]].gameObject.GetComponent<Button> ().interactable = false;
			}
		}
	}

	/// <summary>
	/// Freezes time and the countdown before the share screen opens; Button_Help_Facebook_Share or
	/// Button_Help_Facebook_Close restarts the countdown.
	/// </summary>
	public void Button_Help_ShareFacebook(){
		if (statusGame == StatusGame.isPlaying) {
			if (!boolChosen_PnHelp_ShareFacebook) {
				HandleFireBase.THIS.LogEventWithString ("Button_ShareFacebook");
				SoundManager.THIS.Sound_Button ();
				boolChosen_PnHelp_ShareFacebook = true;
				buttonPn_Help [4].interactable = false;

				Time.timeScale = 0;
				if (coDelay_TimeCountDown != null) {
					StopCoroutine (coDelay_TimeCountDown);
				}
				FBScript.THIS.Button_Facebook_ShowShareQuestion ();
			}
		}
	}

	/// <summary>
	/// The countdown restarts only while the gameplay panel is showing, so a share from elsewhere
	/// leaves the time scale alone.
	/// </summary>
	public void Button_Help_Facebook_Share(){
		SoundManager.THIS.Sound_Button ();
		if (pn_Gameplay.gameObject.activeInHierarchy) {
			Time.timeScale = 1;
			if (coDelay_TimeCountDown != null) {
				StopCoroutine (coDelay_TimeCountDown);
			}
			coDelay_TimeCountDown = StartCoroutine (Delay_TimeCountDown ());
		}
		FBScript.THIS.Button_Facebook_ShareQuestion ();
	}

	/// <summary>
	/// Restarts the countdown only if no answer has been picked yet, because a pick already stopped
	/// it to judge the answer. It then restores the banner and the other screenshot-screen buttons
	/// and hides the game icon.
	/// </summary>
	public void Button_Help_Facebook_Close(){
		SoundManager.THIS.Sound_Button ();
		if (pn_Gameplay.gameObject.activeInHierarchy) {
			Time.timeScale = 1;
			if (!isChosen) {
				if (coDelay_TimeCountDown != null) {
					StopCoroutine (coDelay_TimeCountDown);
				}
				coDelay_TimeCountDown = StartCoroutine (Delay_TimeCountDown ());
			}
		}
		GoogleMobileAdsDemoScript.THIS.Show_Banner ();
		pnHelp_ShareFacebook.gameObject.SetActive (false);
		SetEnable_OtherFacebookScreenShoot ();
		objIconGame.SetActive (false);
	}

	/// <summary>
	/// Hides the screenshot, high-score close and invite buttons;
	/// SetEnable_OtherFacebookScreenShoot brings them back, as ShowMenu and the share close do.
	/// </summary>
	public void SetDisable_OtherFacebookScreenShoot(){
		objButtonScreenShoot.SetActive (false);
		objButtonCloseHighScore.SetActive (false);
		objButtonInviteFacebook.SetActive (false);
	}
	public void SetEnable_OtherFacebookScreenShoot(){
		objButtonScreenShoot.SetActive (true);
		objButtonCloseHighScore.SetActive (true);
		objButtonInviteFacebook.SetActive (true);
	}

	/// <summary>
	/// Stops the countdown and marks the help as used before the question is swapped through
	/// Change_OtherQuestion_Help.
	/// </summary>
	public void Button_Help_DoiCauHoi(){
		if (statusGame == StatusGame.isPlaying) {
			if (boolChosen_PnHelp_ChangeOtherQuestion == false) {
				HandleFireBase.THIS.LogEventWithString ("Button_ChangeQuestion");
				SoundManager.THIS.Sound_Button ();
				if (coDelay_TimeCountDown != null) {
					StopCoroutine (coDelay_TimeCountDown);
				}
				boolChosen_PnHelp_ChangeOtherQuestion = true;
				buttonPn_Help [3].interactable = false;

				Change_OtherQuestion_Help ();
			}
		}
	}

	/// <summary>
	/// Clears the screen and swaps in Help_ChangeQuestion's question for the same step. The
	/// gameplay panel replays its appear animation if it is active and is activated otherwise.
	/// </summary>
	public void Change_OtherQuestion_Help(){
		ResetQuestion ();
		myQuestion = DatabaseManager.THIS.Help_ChangeQuestion (numQuestion);
		if (pn_Gameplay.gameObject.activeInHierarchy == true) {
			pn_Gameplay.Play (NameAnimation_pnGameplay [0]);
		} else {
			pn_Gameplay.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Blanks one slot to its bare letter, as the fifty-fifty slots need; values outside 0–3 change
	/// nothing.
	/// </summary>
	void ResetTextAnswer(int i){
		switch (i) {
		case 0:
			sb_Question.Length = 0;
			sb_Question.Append ("A.");
			listTxtAnswers [0].text = sb_Question.ToString ();
			break;
		case 1:
			sb_Question.Length = 0;
			sb_Question.Append ("B.");
			listTxtAnswers [1].text = sb_Question.ToString ();
			break;
		case 2:
			sb_Question.Length = 0;
			sb_Question.Append ("C.");
			listTxtAnswers [2].text = sb_Question.ToString ();
			break;
		case 3:
			sb_Question.Length = 0;
			sb_Question.Append ("D.");
			listTxtAnswers [3].text = sb_Question.ToString ();
			break;
		}
	}

	/// <summary>
	/// Clears the question text and sets every slot to the unselected sprite and its bare letter
	/// before a new question is loaded.
	/// </summary>
	public void ResetQuestion(){
		sb_Question.Length = 0;
		sb_Question.Append (string.Empty);
		txt_ContentQuestion.text = sb_Question.ToString ();

		listImgAnswers [0].sprite = imageAnwsers.spr_Dap_an_khong_chon;
		listImgAnswers [1].sprite = imageAnwsers.spr_Dap_an_khong_chon;
		listImgAnswers [2].sprite = imageAnwsers.spr_Dap_an_khong_chon;
		listImgAnswers [3].sprite = imageAnwsers.spr_Dap_an_khong_chon;

		sb_Question.Length = 0;
		sb_Question.Append ("A.");
		listTxtAnswers [0].text = sb_Question.ToString ();
		sb_Question.Length = 0;
		sb_Question.Append ("B.");
		listTxtAnswers [1].text = sb_Question.ToString ();
		sb_Question.Length = 0;
		sb_Question.Append ("C.");
		listTxtAnswers [2].text = sb_Question.ToString ();
		sb_Question.Length = 0;
		sb_Question.Append ("D.");
		listTxtAnswers [3].text = sb_Question.ToString ();
	}

	public void Button_StopGame(){
		HandleFireBase.THIS.LogEventWithString ("StopGame");
		Show_Popup_StopGame ();
	}

	/// <summary>
	/// ShowQuestion runs at once; the show-answer animation starts after the GetFloat(2f) wait.
	/// </summary>
	IEnumerator DelayEvent_Show_Question(){
		ShowQuestion ();
		yield return Yielders.GetFloat (2f);
		pn_Gameplay.Play (NameAnimation_pnGameplay [1]);
	}

	public void Event_Show_Question(){
		coDelay_EventShowQuestion = StartCoroutine (DelayEvent_Show_Question ());
	}

	/// <summary>
	/// Prepares a new question in isWaiting, so clicks are ignored until Event_Show_TimeCountDown.
	/// It sets 30 seconds and a full bar, resets the lights, shows the number and text, clears the
	/// lists, enables all four buttons, and takes a new answer order from RandomAnswerQuestion. The
	/// answers are filled later, slot by slot.
	/// </summary>
	void ShowQuestion(){
		numTimeCountDown = 30;
		numAnswer_Chosen = -1;
		if (coDelay_TimeCountDown != null) {
			StopCoroutine (coDelay_TimeCountDown);
		}
		statusGame = StatusGame.isWaiting;
		imgTimeCountDown_Fill.fillAmount = 1;
		ResetLighting_Effect ();
		sb_Question.Length = 0;
		sb_Question.Append ("Question ").Append (numQuestion);
		txt_NumQuestion.text = sb_Question.ToString ();
		sb_Question_TimeCountDown.Length = 0;
		sb_Question_TimeCountDown.Append (numTimeCountDown);
		txtNumTimeCountDown.text = sb_Question_TimeCountDown.ToString ();
		sb_Question.Length = 0;
		sb_Question.Append (myQuestion.contentQuestion);
		txt_ContentQuestion.text = sb_Question.ToString ();
		isChosen = false;
		listAnswers.Clear ();
		listAnswers_Incorrect.Clear ();
		list5050.Clear ();
		listImgAnswers [0].gameObject.GetComponent<Button> ().interactable = true;
		listImgAnswers [1].gameObject.GetComponent<Button> ().interactable = true;
		listImgAnswers [2].gameObject.GetComponent<Button> ().interactable = true;
		listImgAnswers [3].gameObject.GetComponent<Button> ().interactable = true;
		listAnswer_Random = DatabaseManager.THIS.RandomAnswerQuestion ();
	}

	/// <summary>
	/// Fills slot A from the shuffled order and records it as correct or wrong; when it is correct,
	/// the fifty-fifty pair is chosen from the three other slots. B, C and D repeat this for slots
	/// 1–3, and each slot is added to listAnswers.
	/// </summary>
	public void Event_Show_Answer_A(){
		SoundManager.THIS.Sound_ShowAnswer ();
		sb_Question.Length = 0;
		sb_Question.Append ("A.").Append(myQuestion.array_Answers [listAnswer_Random[0]].content_Answer);
		if (myQuestion.array_Answers [listAnswer_Random[0]].isCorrectAnswer) {
			numAnswer_Correct = 0;
			list5050 = RandomNotSameOldValue (0, 4);
		} else {
			listAnswers_Incorrect.Add (0);
		}
		listTxtAnswers [0].text = sb_Question.ToString ();
		listAnswers.Add (0);
	}

	public void Event_Show_Answer_B(){
		SoundManager.THIS.Sound_ShowAnswer ();
		sb_Question.Length = 0;
		sb_Question.Append ("B.").Append(myQuestion.array_Answers [listAnswer_Random[1]].content_Answer);
		if (myQuestion.array_Answers [listAnswer_Random[1]].isCorrectAnswer) {
			numAnswer_Correct = 1;
			list5050 = RandomNotSameOldValue (1, 4);
		} else {
			listAnswers_Incorrect.Add (1);
		}
		listTxtAnswers [1].text = sb_Question.ToString ();
		listAnswers.Add (1);
	}

	public void Event_Show_Answer_C(){
		SoundManager.THIS.Sound_ShowAnswer ();
		sb_Question.Length = 0;
		sb_Question.Append ("C.").Append(myQuestion.array_Answers [listAnswer_Random[2]].content_Answer);
		if (myQuestion.array_Answers [listAnswer_Random[2]].isCorrectAnswer) {
			numAnswer_Correct = 2;
			list5050 = RandomNotSameOldValue (2, 4);
		} else {
			listAnswers_Incorrect.Add (2);
		}
		listTxtAnswers [2].text = sb_Question.ToString ();
		listAnswers.Add (2);
	}

	public void Event_Show_Answer_D(){
		SoundManager.THIS.Sound_ShowAnswer ();
		sb_Question.Length = 0;
		sb_Question.Append ("D.").Append(myQuestion.array_Answers [listAnswer_Random[3]].content_Answer);
		if (myQuestion.array_Answers [listAnswer_Random[3]].isCorrectAnswer) {
			numAnswer_Correct = 3;
			list5050 = RandomNotSameOldValue (3, 4);
		} else {
			listAnswers_Incorrect.Add (3);
		}
		listTxtAnswers [3].text = sb_Question.ToString ();
		listAnswers.Add (3);
	}

	/// <summary>
	/// Opens answering: the status becomes isPlaying and a 30-second countdown starts from scratch.
	/// </summary>
	public void Event_Show_TimeCountDown(){
		statusGame = StatusGame.isPlaying;
		if (coDelay_TimeCountDown != null) {
			StopCoroutine (coDelay_TimeCountDown);
		}
		numTimeCountDown = 30;
		coDelay_TimeCountDown = StartCoroutine (Delay_TimeCountDown ());
	}

	/// <summary>
	/// Lowers the time by 0.02 after each real-time wait of 0.02 s, so it keeps running at time
	/// scale 0; that is why each help panel stops it and restarts it on close. The fill is the
	/// fraction of 30 rounded to four places: 15 s left gives 15 * 10000 / 30 = 5000, so 0.5.
	/// </summary>
	IEnumerator Delay_TimeCountDown(){
		imgTimeCountDown_Fill.fillAmount = 1;
		while (numTimeCountDown > 0.0f) {
			yield return new WaitForSecondsRealtime (0.02f);
			numTimeCountDown = numTimeCountDown - 0.02f;
			sb_Question_TimeCountDown.Length = 0;
			sb_Question_TimeCountDown.Append (Mathf.Round (numTimeCountDown));
			txtNumTimeCountDown.text = sb_Question_TimeCountDown.ToString ();
			imgTimeCountDown_Fill.fillAmount = Mathf.Round (((numTimeCountDown * 10000) / 30)) / 10000;
		}
		// At zero the question times out. Until a reward video has been used in this game, the
		// reborn offer opens if a video is available; otherwise the result for the last question
		// answered shows.
		SoundManager.THIS.Sound_OutTime ();
		sb_Question_TimeCountDown.Length = 0;
		sb_Question_TimeCountDown.Append (0);
		txtNumTimeCountDown.text = sb_Question_TimeCountDown.ToString ();
		imgTimeCountDown_Fill.fillAmount = 0;
		statusGame = StatusGame.isWaiting;
		if(boolChosen_PnHelp_RewardVideo == false) {
			if (GoogleMobileAdsDemoScript.THIS.CheckVideo () == true) {
				Show_Popup_WatchVideo_Reborn ();
			} else {
				Button_Popup_WatchVideo_Cancel ();
			}
		}else{
			Button_Popup_WatchVideo_Cancel ();
		}
	}

	/// <summary>
	/// Accepts one pick per question while playing: it locks further picks, marks the slot as
	/// selected, stops the timer, and judges the answer after DelayChooseAnswer's wait.
	/// </summary>
	public void ButtonClick_Answer(int numID){
		if (isChosen == false && statusGame == StatusGame.isPlaying) {
			SoundManager.THIS.Sound_Button ();
			isChosen = true;
			numAnswer_Chosen = numID;
			statusGame = StatusGame.isWaiting;
			listImgAnswers [numID].sprite = imageAnwsers.spr_Dap_an_chon;
			if (coDelay_TimeCountDown != null) {
				StopCoroutine (coDelay_TimeCountDown);
			}
			coDelay_CorrectAnswer = StartCoroutine (DelayChooseAnswer ());
		}
	}

	/// <summary>
	/// Correct: clapping, the firework effect on steps 5, 10 and 15 (numQuestion % 5 == 0) and the
	/// dollar effect otherwise, then the flashing. Wrong: the three lights turn red and their
	/// animators stop until ResetLighting_Effect runs.
	/// </summary>
	IEnumerator DelayChooseAnswer(){
		yield return Yielders.GetFloat (1.0f);
		if (numAnswer_Chosen == numAnswer_Correct) {
			//True Answer
			SoundManager.THIS.Sound_Answer_Correct ();
			objAudienceClapping.SetActive (true);
			if (numQuestion % 5 == 0) {
				SetEffectSpecialQuestion ();
			} else {
				SetEffectNormalQuestion ();
			}
			coDelay_CorrectAnswer = StartCoroutine (DelayChangeSprite_CorrectAnswer ());
		} else {
			//Incorrect
			SoundManager.THIS.Sound_Answer_Incorrect ();
			imgBg_Effect_Light1.color = Color.red;
			imgBg_Effect_Light1.gameObject.GetComponent<Animator> ().enabled = false;
			imgBg_Effect_Light2.color = Color.red;
			imgBg_Effect_Light2.gameObject.GetComponent<Animator> ().enabled = false;
			imgBg_Effect_Light_Step.color = Color.red;
			imgBg_Effect_Light_Step.gameObject.transform.GetComponentInParent<Animator> ().enabled = false;

			coDelay_CorrectAnswer = StartCoroutine (DelayChangeSprite_IncorrectAnswer ());
		}
	}

	/// <summary>
	/// Alternates the chosen slot between the selected and correct sprites 20 times, with two 0.05
	/// waits each time. It then hides gameplay and plays the help panel's next-question animation
	/// with the question sound.
	/// </summary>
	IEnumerator DelayChangeSprite_CorrectAnswer(){
		int v = 20;
		listImgAnswers [numAnswer_Chosen].sprite = imageAnwsers.spr_Dap_an_dung;
		while (v > 0) {
			v--;
			listImgAnswers [numAnswer_Chosen].sprite = imageAnwsers.spr_Dap_an_chon;
			yield return Yielders.GetFloat (0.05f);
			listImgAnswers [numAnswer_Chosen].sprite = imageAnwsers.spr_Dap_an_dung;
			yield return Yielders.GetFloat (0.05f);
		}
		listImgAnswers [numAnswer_Chosen].sprite = imageAnwsers.spr_Dap_an_khong_chon;
		pn_Gameplay.gameObject.SetActive (false);

		pn_Help.enabled = true;
		SoundManager.THIS.Sound_Question (numQuestion);
		pn_Help.Play (nameAnimation_PnHelp [3]);
	}

	/// <summary>
	/// Shows the wrong pick and the correct slot, then after the wait applies the same reborn rule
	/// as a timeout.
	/// </summary>
	IEnumerator DelayChangeSprite_IncorrectAnswer(){
		listImgAnswers [numAnswer_Chosen].sprite = imageAnwsers.spr_Dap_an_sai;
		listImgAnswers [numAnswer_Correct].sprite = imageAnwsers.spr_Dap_an_dung;
		yield return Yielders.GetFloat (1);
		if(boolChosen_PnHelp_RewardVideo == false) {
			if (GoogleMobileAdsDemoScript.THIS.CheckVideo () == true) {
				Show_Popup_WatchVideo_Reborn ();
			} else {
				Button_Popup_WatchVideo_Cancel ();
			}
		}else{
			Button_Popup_WatchVideo_Cancel ();
		}
	}

	/// <summary>
	/// Starts the milestone tour: after a wait the marker tweens to bar 5, which pulses in width.
	/// DelayTime_0 then blinks bar 5 and moves on to bar 10, and bar 15 follows the same way;
	/// DelayTime_2 ends with nameAnimation_PnHelp[1]. Each step's handle is kept in
	/// coDelay_NextQuestion or coDelay_pnHelp so the reset paths can stop it.
	/// </summary>
	IEnumerator DelayEvent_Appear_ImpotantQuestion(){
		listImage_QuestionBars [0].gameObject.transform.position = listImage_QuestionBars [1].gameObject.transform.position - Vector3.zero * 50;
		yield return Yielders.GetFloat (1f);
		listImage_QuestionBars [0].gameObject.SetActive (true);
		mySequence = DOTween.Sequence ();
		mySequence.Append (listImage_QuestionBars [0].transform.DOMove (listImage_QuestionBars [5].transform.position, 0.5f).OnComplete (() => {
			listImage_QuestionBars [0].gameObject.SetActive (false);
			mySequence.Append (listImage_QuestionBars [5].transform.DOScaleX (1.1f, 0.5f).OnComplete (() => {
				mySequence.Append (listImage_QuestionBars [5].transform.DOScaleX (1.0f, 0.5f).OnComplete (DelayTime0));
			}));
		}));
	}

	public void Event_Appear_ImpotantQuestion(){
		coDelay_NextQuestion = StartCoroutine (DelayEvent_Appear_ImpotantQuestion ());
	}

	void DelayTime0(){
		coDelay_pnHelp = StartCoroutine (DelayTime_0 ());
	}

	/// <summary>
	/// Shows bar 5 with spr_Moccauhoi_tieptheo for half a wait, restores spr_Moccauhoi_quantrong,
	/// and chains to bar 10.
	/// </summary>
	IEnumerator DelayTime_0(){
		listImage_QuestionBars [0].gameObject.SetActive (false);
		listImage_QuestionBars [5].sprite = imgQuestions.spr_Moccauhoi_tieptheo;
		yield return Yielders.GetFloat (0.5f);
		listImage_QuestionBars [0].gameObject.SetActive (true);
		listImage_QuestionBars [5].sprite = imgQuestions.spr_Moccauhoi_quantrong;
		Event_Appear_ImpotantQuestion_1 ();
	}

	public void Event_Appear_ImpotantQuestion_1(){
		mySequence = DOTween.Sequence ();
		listImage_QuestionBars [0].transform.localScale = Vector3.one;
		mySequence.Append (listImage_QuestionBars [0].transform.DOMove (listImage_QuestionBars [10].transform.position, 0.5f).OnComplete (() => {
			listImage_QuestionBars [0].gameObject.SetActive (false);
			mySequence.Append (listImage_QuestionBars [10].transform.DOScaleX (1.1f, 0.5f).OnComplete (() => {
				mySequence.Append (listImage_QuestionBars [10].transform.DOScaleX (1.0f, 0.5f).OnComplete (DelayTime1));
			}));
		}));
	}

	void DelayTime1(){
		coDelay_pnHelp = StartCoroutine (DelayTime_1 ());
	}

	/// <summary>
	/// Same blink on bar 10, then the chain goes to bar 15.
	/// </summary>
	IEnumerator DelayTime_1(){
		listImage_QuestionBars [0].gameObject.SetActive (false);
		listImage_QuestionBars [10].sprite = imgQuestions.spr_Moccauhoi_tieptheo;
		yield return Yielders.GetFloat (0.5f);
		listImage_QuestionBars [0].gameObject.SetActive (true);
		listImage_QuestionBars [10].sprite = imgQuestions.spr_Moccauhoi_quantrong;
		Event_Appear_ImpotantQuestion_2 ();
	}


	public void Event_Appear_ImpotantQuestion_2(){
		mySequence = DOTween.Sequence ();
		listImage_QuestionBars [0].transform.localScale = Vector3.one;
		mySequence.Append (listImage_QuestionBars [0].transform.DOMove (listImage_QuestionBars [15].transform.position, 0.5f).OnComplete (() => {
			listImage_QuestionBars [0].gameObject.SetActive (false);
			mySequence.Append (listImage_QuestionBars [15].transform.DOScaleX (1.1f, 0.5f).OnComplete (() => {
				mySequence.Append (listImage_QuestionBars [15].transform.DOScaleX (1.0f, 0.5f).OnComplete (DelayTime2));
			}));
		}));
	}

	void DelayTime2(){
		coDelay_pnHelp = StartCoroutine (DelayTime_2 ());
	}

	/// <summary>
	/// Last blink, on bar 15; it hands control back to the help panel instead of moving the marker
	/// again.
	/// </summary>
	IEnumerator DelayTime_2(){
		listImage_QuestionBars [0].gameObject.SetActive (false);
		listImage_QuestionBars [15].sprite = imgQuestions.spr_Moccauhoi_tieptheo;
		yield return Yielders.GetFloat (0.5f);
		listImage_QuestionBars [15].sprite = imgQuestions.spr_Moccauhoi_quantrong;
		pn_Help.enabled = true;
		pn_Help.Play (nameAnimation_PnHelp [1]);
	}

	/// <summary>
	/// Marks the help panel as ready so the ready popup's OK plays the next-question animation. It
	/// plays that animation itself when fewer than 15 questions have been reached and no ready
	/// popup is waiting.
	/// </summary>
	public void Event_IncreaseQuestion(){
		pn_Help_Status = Status_PnHelp.isReady;
		pn_Gameplay.gameObject.SetActive (false);
		if (numQuestion < 15 && pn_Popup_Ready.activeInHierarchy == false) {
			pn_Help.enabled = true;
			SoundManager.THIS.Sound_Question (numQuestion);
			pn_Help.Play (nameAnimation_PnHelp [3]);
		}
	}

	/// <summary>
	/// Loads the question for numQuestion unless the ready popup is still up, then shows the
	/// gameplay panel and disables the help panel's animator.
	/// </summary>
	public void Event_Appear_PnGameplay(){
		if (pn_Popup_Ready.activeInHierarchy == false) {
			ResetQuestion ();
			myQuestion = DatabaseManager.THIS.SelectQuestion (numQuestion);
			if (pn_Gameplay.gameObject.activeInHierarchy == true) {
				pn_Gameplay.Play (NameAnimation_pnGameplay [0]);
			} else {
				pn_Gameplay.gameObject.SetActive (true);
			}
			pn_Help.enabled = false;
		}
	}

	/// <summary>
	/// Marks the step just passed and tweens the marker onto the next one. For nextQ 6, bar 5 keeps
	/// spr_Moccauhoi_quantrong because 5 % 5 == 0 and bar 6 gets spr_Moccauhoi_macdinh; for nextQ
	/// 7, bar 6 becomes spr_Moccauhoi_daqua. For the first question the marker starts from the
	/// next-question tutorial image. On arrival the bar takes spr_Moccauhoi_tieptheo and pulses,
	/// fireworks are cleared, and DelayTime_numNext follows.
	/// </summary>
	void EventAppearNextQuestion(int nextQ){
		mySequence = DOTween.Sequence ();
		if (nextQ > 1) {	
			if ((nextQ - 1) % 5 == 0) {
				listImage_QuestionBars [nextQ-1].sprite = imgQuestions.spr_Moccauhoi_quantrong;
			} else {
				listImage_QuestionBars [nextQ-1].sprite = imgQuestions.spr_Moccauhoi_daqua;
			}
			if (nextQ % 5 == 0) {
				listImage_QuestionBars [nextQ].sprite = imgQuestions.spr_Moccauhoi_quantrong;
			} else {
				listImage_QuestionBars [nextQ].sprite = imgQuestions.spr_Moccauhoi_macdinh;
			}
		} else {
			listImage_QuestionBars [1].sprite = imgQuestions.spr_Moccauhoi_macdinh;
			listImage_QuestionBars [0].gameObject.transform.position = imgQuestion_Tutorial_NextQuestion.transform.position;
		}
		listImage_QuestionBars [0].gameObject.SetActive (true);

		mySequence.Append (listImage_QuestionBars [0].transform.DOMove (listImage_QuestionBars [nextQ].transform.position, 0.5f)
			.OnComplete (() => {
				listImage_QuestionBars [0].gameObject.SetActive (false);
				listImage_QuestionBars [nextQ].sprite = imgQuestions.spr_Moccauhoi_tieptheo;
				mySequence.Append (listImage_QuestionBars[nextQ].transform.DOScaleX(1.1f,0.5f)
					.OnComplete(()=>{
						mySequence.Append (listImage_QuestionBars[nextQ].transform.DOScaleX(1.0f,0.5f)
							.OnComplete(()=>{
								DisableFireWork ();
								DelayTimenumNext (nextQ);
							}));
					}));
			}));
	}

	/// <summary>
	/// Restores the time scale because Show_Popup_Result froze it just before.
	/// </summary>
	void SetActiveFireWork(){
		Time.timeScale = 1;
		objFireWork.SetActive (true);
	}

	/// <summary>
	/// Turning an effect off and on again lets it start over even when it is already active; the
	/// special steps play both effects.
	/// </summary>
	public void SetEffectSpecialQuestion(){
		effect_FireWork_TargetImportantQuestion.SetActive (false);
		effect_FireWork_TargetImportantQuestion.SetActive (true);

		effect_Dollar_Normal_Question.SetActive (false);
		effect_Dollar_Normal_Question.SetActive (true);
	}

	public void SetEffectNormalQuestion(){
		effect_Dollar_Normal_Question.SetActive (false);
		effect_Dollar_Normal_Question.SetActive (true);
	}

	/// <summary>
	/// Also hides every object in NewObjectPooled's pool when that object exists.
	/// </summary>
	void DisableFireWork(){
		objFireWork.SetActive (false);
		if (NewObjectPooled.THIS != null) {
			for (int i = 0; i < NewObjectPooled.THIS.objPoolings.Count; i++) {
				NewObjectPooled.THIS.objPoolings [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Moves to the next step; after step 15 the game ends with the top result instead of a bar
	/// tween.
	/// </summary>
	public void Event_Appear_NextQuestion(){
		numQuestion++;
		if (numQuestion > 15) {
			Show_Popup_Result (15);
		} else {
			EventAppearNextQuestion (numQuestion);
		}
	}

	void DelayTimenumNext(int nextQ){
		coDelay_pnHelp = StartCoroutine (DelayTime_numNext (nextQ));
	}

	/// <summary>
	/// After a half wait it marks the bar again and plays the help panel's nameAnimation_PnHelp[4].
	/// </summary>
	IEnumerator DelayTime_numNext(int nextQ){
		yield return Yielders.GetFloat (0.5f);
		listImage_QuestionBars [nextQ].sprite = imgQuestions.spr_Moccauhoi_tieptheo;

		pn_Help.enabled = true;
		pn_Help.Play (nameAnimation_PnHelp [4]);
	}

	public void Disable_Popup(GameObject objPopup){
		objPopup.SetActive (false);
	}

	/// <summary>
	/// Reactivating the text before setting it lets the notification start over for a new message
	/// even if one is already showing.
	/// </summary>
	public void ShowNotification_Message(string message){
		txtNotification.gameObject.SetActive (false);
		txtNotification.gameObject.SetActive (true);
		txtNotification.text = message;
	}

	public void Disable_NotificationText(){
		txtNotification.gameObject.SetActive (false);
	}
}
