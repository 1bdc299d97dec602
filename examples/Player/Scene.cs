/*
 * Assembles the quiz screen as a tree of GameObjects under a "Canvas" root and fills every
 * reference that GameManager and the sound, pool, social and loading scripts read. Build first
 * makes three branches: PanelParent for every panel, Effects for the lights and particle effects,
 * and Managers for the scripts. The Make helpers each create one child, add one component and
 * return it, so Build can store the result straight into a script field. Button objects are named
 * by their label, which is what the console player matches and prints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds what the Unity scene file would hold: every object under one inactive root, the scripts'
/// fields assigned, the buttons' handlers and the animators' states; then the root is activated,
/// so Awake runs with the fields set, as in Unity.
/// </summary>
public static class Scene {
	/// <summary>
	/// The tutorial's highlight layer: while it shows, it covers every button but those lifted into it.
	/// </summary>
	public static GameObject highlightLayer;

	/// <summary>
	/// Parents first, then sets the active flag. Every chain ends at the inactive root, so true
	/// only means the object shows once the root is turned on, while false keeps it hidden after
	/// that until game code activates it.
	/// </summary>
	static GameObject Make (string name, GameObject parent, bool active = true) {
		GameObject obj = new GameObject (name);
		obj.transform.SetParent (parent.transform);
		obj.SetActive (active);
		return obj;
	}

	/// <summary>
	/// The text defaults to empty, which Program's Describe skips, so such a field prints nothing
	/// until game code fills it.
	/// </summary>
	static Text MakeText (string name, GameObject parent, string text = "") {
		Text txt = Make (name, parent).AddComponent<Text> ();
		txt.text = text;
		return txt;
	}

	/// <summary>
	/// The object's name is the label: FindButton matches it ignoring case and Screen prints it in
	/// brackets. Labels shared by several panels, such as OK, reach whichever visible one comes
	/// last in the tree.
	/// </summary>
	static Button MakeButton (string label, GameObject parent, UnityAction call) {
		Button button = Make (label, parent).AddComponent<Button> ();
		button.onClick.AddListener (call);
		return button;
	}

	/// <summary>
	/// Sets only the y position; x and z stay 0.
	/// </summary>
	static Image MakeImage (string name, GameObject parent, Sprite sprite, float y = 0) {
		Image image = Make (name, parent).AddComponent<Image> ();
		image.sprite = sprite;
		image.transform.position = new Vector3 (0, y, 0);
		return image;
	}

	/// <summary>
	/// Registers the animator's first state with Engine.AddState and passes on the (time, action)
	/// events; Build adds further states to the returned animator.
	/// </summary>
	static Animator MakeAnimator (GameObject obj, string state, float length, params (float, Action)[] events) {
		Animator animator = obj.AddComponent<Animator> ();
		Engine.AddState (animator, state, length, false, events);
		return animator;
	}

	/// <summary>
	/// A sprite that holds only a name; Screen prints that name, which is how sprite swaps show on
	/// the console.
	/// </summary>
	static Sprite Blank (string name) {
		return new Sprite { name = name };
	}

	/// <summary>
	/// The effect and its one particle child both start inactive, and that child is the only entry
	/// of listFXs.
	/// </summary>
	static CFX_Manager MakeEffect (string name, GameObject parent) {
		GameObject effect = Make (name, parent, false);
		CFX_Manager fx = effect.AddComponent<CFX_Manager> ();
		fx.listFXs = new List<GameObject> { Make (name + "_Particles", effect, false) };
		return fx;
	}

	public static GameObject Build () {
		// The root is made without Make, since it has no parent, and is switched off before any
		// child exists.
		GameObject root = new GameObject ("Canvas");
		root.SetActive (false);
		GameObject panelParent = Make ("PanelParent", root);
		GameObject effects = Make ("Effects", root);
		// Program's Screen skips the object named Managers, so none of the script objects below it
		// ever print.
		GameObject managers = Make ("Managers", root);
		GameManager gm = Make ("GameManager", managers).AddComponent<GameManager> ();

		// Kept so that LoadingbarStartScene can hide this text later.
		GameObject loading = MakeText ("txtLoading", panelParent, "Loading...").gameObject;
		gm.canvasGroup_PanelParent = panelParent.AddComponent<CanvasGroup> ();
		Animator anim = MakeAnimator (panelParent, "PanelParent_Appear", 0.5f);
		// Set after the first state is registered; with unscaled time, this panel's animation
		// keeps running when timeScale is 0.
		anim.updateMode = AnimatorUpdateMode.UnscaledTime;
		// The disappear state calls ShowMenu when it reaches its end, at 0.5 of its 0.5 length.
		Engine.AddState (anim, "PanelParent_Disapear", 0.5f, false, (0.5f, gm.ShowMenu));
		gm.anim_Image_Name = MakeAnimator (Make ("Image_Name", panelParent), "anim_img_name_idle", 1);
		Engine.AddState (gm.anim_Image_Name, "anim_img_name_flip", 1, false);

		gm.pn_Menu = Make ("pn_Menu", panelParent);
		Button play = MakeButton ("Play", gm.pn_Menu, gm.Button_Menu_Play);
		Button language = MakeButton ("Language", gm.pn_Menu, gm.Button_Menu_Language);
		MakeButton ("HighScore", gm.pn_Menu, gm.Button_Menu_HighScore);
		MakeButton ("MoreGame", gm.pn_Menu, gm.Button_Menu_MoreGame);
		MakeButton ("RateMe", gm.pn_Menu, gm.Button_Menu_RateMe);

		gm.pn_Language = Make ("pn_Language", panelParent, false);
		gm.listObj_Languages = new List<GameObject> ();
		for (int n = 0; n < TagManager.listLanguage.Length; n++) {
			// Copied on each pass because the lambda would otherwise capture n itself, and every
			// language button would pass n's final value, 11.
			int id = n;
			Button choose = MakeButton (TagManager.listLanguage [n], gm.pn_Language, () => gm.Button_Language_Choose (id));
			// Each Tick text is a child of its button and is stored at the same index as the
			// language id that button passes, so listObj_Languages[id] marks that language.
			gm.listObj_Languages.Add (MakeText ("Tick", choose.gameObject, "(chosen)").gameObject);
		}
		MakeButton ("OK", gm.pn_Language, gm.Button_Language_OK);

		GameObject help = Make ("pn_Help", panelParent, false);
		gm.pn_Help = MakeAnimator (help, "pn_Help_Anim_Appear", 1, (1f, gm.Event_Appear_ImpotantQuestion));
		Engine.AddState (gm.pn_Help, "pn_Help_Anim_Appear_ButtonHelp", 1, false, (1f, gm.Event_IncreaseQuestion));
		Engine.AddState (gm.pn_Help, "pn_Help_Anim_Disappear_QuestionBar", 1, false, (1f, gm.Event_IncreaseQuestion));
		Engine.AddState (gm.pn_Help, "pn_Help_Anim_Appear_NextQuestion", 1, false, (1f, gm.Event_Appear_NextQuestion));
		Engine.AddState (gm.pn_Help, "pn_Help_Anim_Disappear_QuestionBar_NextQuestion", 1, false, (1f, gm.Event_Appear_PnGameplay));
		// The array order is Call, Audience, 5050, Change, Share; each help state above fires its
		// event at 1, the end of its length.
		gm.buttonPn_Help = new Button[] {
			MakeButton ("Call", help, gm.Button_Help_Call),
			MakeButton ("Audience", help, gm.Button_Help_HoiKhanGia),
			MakeButton ("5050", help, gm.Button_Help_5050),
			MakeButton ("Change", help, gm.Button_Help_DoiCauHoi),
			MakeButton ("Share", help, gm.Button_Help_ShareFacebook)
		};
		gm.imgQuestions = new ImageQuestions {
			spr_Moccauhoi_macdinh = Blank ("spr_Moccauhoi_macdinh"),
			spr_Moccauhoi_quantrong = Blank ("spr_Moccauhoi_quantrong"),
			spr_Moccauhoi_tieptheo = Blank ("spr_Moccauhoi_tieptheo"),
			spr_Moccauhoi_daqua = Blank ("spr_Moccauhoi_daqua")
		};
		GameObject steps = Make ("Steps", help);
		// Index 0 is the Marker and indices 1 to 15 are Step1 to Step15, so
		// listImage_QuestionBars[n] is step n: 16 entries, the same count as listScores.
		gm.listImage_QuestionBars = new List<Image> { MakeImage ("Marker", steps, Blank ("spr_Marker")) };
		// Each step sits 40 higher than the one before, Step1 at y 40 up to Step15 at 600, and all
		// start with the default sprite.
		for (int n = 1; n <= 15; n++) {
			gm.listImage_QuestionBars.Add (MakeImage ("Step" + n, steps, gm.imgQuestions.spr_Moccauhoi_macdinh, n * 40));
		}
		gm.imgQuestion_Tutorial = MakeImage ("imgQuestion_Tutorial", help, null, -40).gameObject;
		gm.imgQuestion_Tutorial_NextQuestion = MakeImage ("imgQuestion_Tutorial_NextQuestion", help, null).gameObject;

		GameObject gameplay = Make ("pn_Gameplay", panelParent, false);
		gm.pn_Gameplay = MakeAnimator (gameplay, "pn_Gameplay_Anim_Appear", 1, (1f, gm.Event_Show_Question));
		// The answer events come 0.5 apart, from A at 0.5 to D at 2, and the countdown starts at
		// 2.5, the end of the state.
		Engine.AddState (gm.pn_Gameplay, "pn_Gameplay_Anim_ShowAnswer", 2.5f, false, (0.5f, gm.Event_Show_Answer_A),
			(1f, gm.Event_Show_Answer_B), (1.5f, gm.Event_Show_Answer_C), (2f, gm.Event_Show_Answer_D), (2.5f, gm.Event_Show_TimeCountDown));
		gm.txt_NumQuestion = MakeText ("txt_NumQuestion", gameplay);
		gm.txt_ContentQuestion = MakeText ("txt_ContentQuestion", gameplay);
		gm.imageAnwsers = new ImageAnswers {
			spr_Dap_an_khong_chon = Blank ("spr_Dap_an_khong_chon"),
			spr_Dap_an_chon = Blank ("spr_Dap_an_chon"),
			spr_Dap_an_dung = Blank ("spr_Dap_an_dung"),
			spr_Dap_an_sai = Blank ("spr_Dap_an_sai")
		};
		gm.listImgAnswers = new List<Image> ();
		gm.listTxtAnswers = new List<Text> ();
		for (int n = 0; n < 4; n++) {
			int id = n;
			// The same per-pass copy of n as for languages; the button is named by its letter, so
			// typing b clicks the second slot.
			Button answer = MakeButton (TagManager.listAnswerLetters [n], gameplay, () => gm.ButtonClick_Answer (id));
			// The image sits on the button's own object, so Screen prints the slot as its label
			// followed by the sprite name, for example [A] spr_Dap_an_khong_chon.
			Image image = answer.gameObject.AddComponent<Image> ();
			image.sprite = gm.imageAnwsers.spr_Dap_an_khong_chon;
			gm.listImgAnswers.Add (image);
			gm.listTxtAnswers.Add (MakeText ("Answer", answer.gameObject));
		}
		gm.txtNumTimeCountDown = MakeText ("txtNumTimeCountDown", gameplay);
		gm.imgTimeCountDown_Fill = MakeImage ("imgTimeCountDown_Fill", gameplay, null);
		MakeButton ("Stop", gameplay, gm.Button_StopGame);

		gm.pnHelp_Call = Make ("pnHelp_Call", panelParent, false);
		gm.btnPnHelp_Call_Helper = new Button[3];
		for (int n = 0; n < 3; n++) {
			int id = n;
			gm.btnPnHelp_Call_Helper [n] = MakeButton ("Helper" + (n + 1), gm.pnHelp_Call, () => gm.Button_PnHelp_Call_ChooseHelper (id));
			// x is n * 100 - 100, which puts Helper1 to Helper3 at -100, 0 and 100.
			gm.btnPnHelp_Call_Helper [n].transform.position = new Vector3 (n * 100 - 100, 0, 0);
		}
		gm.pnHelp_Call_RootPostion_Helper = MakeImage ("pnHelp_Call_RootPostion_Helper", gm.pnHelp_Call, null, 100).gameObject;
		gm.pnHelp_Call_BoxAnswer = Make ("pnHelp_Call_BoxAnswer", gm.pnHelp_Call, false);
		gm.txtPnHelp_Call_CorrectAnswer = MakeText ("txtPnHelp_Call_CorrectAnswer", gm.pnHelp_Call_BoxAnswer);
		MakeButton ("OK", gm.pnHelp_Call, gm.Button_PnHelp_Call_OK);

		gm.pnHelp_HoiKhanGia = Make ("pnHelp_HoiKhanGia", panelParent, false);
		gm.sld_pnHelp_HoiKhanGia = new Slider[4];
		gm.txtPercent_pnHelp_HoiKhanGia = new Text[4];
		for (int n = 0; n < 4; n++) {
			// A Slider carries none of Button, Image or Text, so Program's Collect treats each
			// poll as a nested panel. That panel gets its own line, printed only while its
			// txtPercent text is not empty.
			gm.sld_pnHelp_HoiKhanGia [n] = Make ("Poll_" + TagManager.listAnswerLetters [n], gm.pnHelp_HoiKhanGia).AddComponent<Slider> ();
			gm.txtPercent_pnHelp_HoiKhanGia [n] = MakeText ("txtPercent", gm.sld_pnHelp_HoiKhanGia [n].gameObject);
		}
		gm.btnOK_pnHelp_HoiKhanGia = MakeButton ("OK", gm.pnHelp_HoiKhanGia, gm.Button_pnHelp_HoiKhanGia_OK);

		gm.pnHelp_ShareFacebook = Make ("pnHelp_ShareFacebook", panelParent, false);
		MakeButton ("Share", gm.pnHelp_ShareFacebook, gm.Button_Help_Facebook_Share);
		MakeButton ("Close", gm.pnHelp_ShareFacebook, gm.Button_Help_Facebook_Close);

		gm.pnHelp_WatchVideoReward = Make ("pnHelp_WatchVideoReward", panelParent, false);
		MakeText ("txtOffer", gm.pnHelp_WatchVideoReward, "Watch a video to get another question?");
		gm.txtTimeCouter = MakeText ("txtTimeCouter", gm.pnHelp_WatchVideoReward);
		MakeButton ("Watch", gm.pnHelp_WatchVideoReward, gm.Button_Popup_WatchVideo_OK);
		MakeButton ("Cancel", gm.pnHelp_WatchVideoReward, gm.Button_Popup_WatchVideo_Cancel);

		gm.pn_Popup_Ready = Make ("pn_Popup_Ready", panelParent, false);
		MakeText ("txtReady", gm.pn_Popup_Ready, "Are you ready?");
		MakeButton ("OK", gm.pn_Popup_Ready, gm.Button_Popup_Ready_OK);
		MakeButton ("Cancel", gm.pn_Popup_Ready, gm.Button_Popup_Ready_Cancel);

		gm.pn_Popup_StopGame = Make ("pn_Popup_StopGame", panelParent, false);
		gm.txtContent_Popup_StopGame = MakeText ("txtContent_Popup_StopGame", gm.pn_Popup_StopGame);
		// Two button groups share the labels Yes and No, and both start hidden. Game code shows
		// one group, and that choice decides which handler typing yes reaches; if both groups were
		// shown, the later ExitGame pair would win.
		gm.objButton_StopGame = Make ("objButton_StopGame", gm.pn_Popup_StopGame, false);
		MakeButton ("Yes", gm.objButton_StopGame, gm.Button_Popup_StopGame_OK);
		MakeButton ("No", gm.objButton_StopGame, gm.Button_Popup_StopGame_Cancel);
		gm.objButton_ExitGame = Make ("objButton_ExitGame", gm.pn_Popup_StopGame, false);
		MakeButton ("Yes", gm.objButton_ExitGame, gm.Button_Popup_ExitGame_OK);
		MakeButton ("No", gm.objButton_ExitGame, gm.Button_Popup_ExitGame_Cancel);

		gm.pn_Popup_Result = Make ("pn_Popup_Result", panelParent, false);
		gm.txtContenPopup_Result = MakeText ("txtContenPopup_Result", gm.pn_Popup_Result);
		MakeButton ("OK", gm.pn_Popup_Result, gm.Button_Popup_Result_OK);

		gm.pn_HighScore = Make ("pn_HighScore", panelParent, false);
		Text leaderboard = MakeText ("txtLeaderboard", gm.pn_HighScore);
		gm.objButtonCloseHighScore = MakeButton ("Exit", gm.pn_HighScore, gm.Button_HighScore_Exit).gameObject;
		// These two objects carry no component, so while the panel shows, Screen prints each one
		// as a bare name on its own line.
		gm.objButtonScreenShoot = Make ("objButtonScreenShoot", gm.pn_HighScore);
		gm.objButtonInviteFacebook = Make ("objButtonInviteFacebook", gm.pn_HighScore);

		gm.pn_Popup_LoginFB = Make ("pn_Popup_LoginFB", panelParent, false);
		MakeText ("txtLogin", gm.pn_Popup_LoginFB, "Log in to see your friends' scores.");
		// Wired through a lambda that hands Disable_Popup this panel.
		MakeButton ("Close", gm.pn_Popup_LoginFB, () => gm.Disable_Popup (gm.pn_Popup_LoginFB));

		gm.txtNotification = MakeText ("txtNotification", panelParent);
		// MakeText has no active parameter, so the notification is switched off here. Its animator
		// calls Disable_NotificationText at 2, its end.
		gm.txtNotification.gameObject.SetActive (false);
		MakeAnimator (gm.txtNotification.gameObject, "txtNotification_Anim", 2, (2f, gm.Disable_NotificationText));
		gm.objIconGame = Make ("objIconGame", panelParent, false);
		gm.pnTutorial_Parent = Make ("pnTutorial_Parent", panelParent);
		gm.pnTutorial_ButtonMenu = Make ("pnTutorial_ButtonMenu", gm.pnTutorial_Parent, false);
		// FindButton searches only this layer while it is active in the hierarchy. Its parent
		// stays active, so activating the layer itself is enough.
		highlightLayer = gm.pnTutorial_ButtonMenu;
		gm.objHand = Make ("objHand", gm.pnTutorial_Parent, false);

		Image[] lights = new Image[3];
		string[] lightNames = { "imgBg_Effect_Light1", "imgBg_Effect_Light2", "imgBg_Effect_Light_Step" };
		for (int n = 0; n < 3; n++) {
			lights [n] = MakeImage (lightNames [n], effects, null);
			// The lights get their Animator directly rather than through MakeAnimator, with the
			// flag passed to Engine.AddState set to true where every other state has false.
			Engine.AddState (lights [n].gameObject.AddComponent<Animator> (), "Light_Anim", 1, true);
		}
		gm.imgBg_Effect_Light1 = lights [0];
		gm.imgBg_Effect_Light2 = lights [1];
		gm.imgBg_Effect_Light_Step = lights [2];
		gm.objAudienceClapping = Make ("objAudienceClapping", effects, false);
		gm.objFireWork = MakeEffect ("objFireWork", effects).gameObject;
		gm.effect_Dollar_Normal_Question = MakeEffect ("effect_Dollar_Normal_Question", effects).gameObject;
		gm.effect_FireWork_TargetImportantQuestion = MakeEffect ("effect_FireWork_TargetImportantQuestion", effects).gameObject;
		gm.listAnswers = new List<int> ();
		gm.listAnswers_Incorrect = new List<int> ();
		gm.list5050 = new List<int> ();

		gm.tutorialManager = Make ("TutorialManager", managers).AddComponent<TutorialManager> ();
		// The list order is the Language button, then Play; both carry TutorialElement so they can
		// be lifted into the highlight layer.
		gm.tutorialManager.tutorialList = new List<TutorialElement> {
			language.gameObject.AddComponent<TutorialElement> (),
			play.gameObject.AddComponent<TutorialElement> ()
		};
		Make ("DatabaseManager", managers).AddComponent<DatabaseManager> ();
		GameObject sound = Make ("SoundManager", managers);
		SoundManager soundManager = sound.AddComponent<SoundManager> ();
		soundManager.audioSource = sound.AddComponent<AudioSource> ();
		soundManager.clip_Menu = new AudioClip { name = "clip_Menu" };
		soundManager.clip_Button = new AudioClip { name = "clip_Button" };
		soundManager.clip_ShowAnswer = new AudioClip { name = "clip_ShowAnswer" };
		soundManager.clip_Answer_Correct = new AudioClip { name = "clip_Answer_Correct" };
		soundManager.clip_Answer_Incorrect = new AudioClip { name = "clip_Answer_Incorrect" };
		soundManager.clip_OutTime = new AudioClip { name = "clip_OutTime" };
		// Sixteen entries, so that Sound_Question can index any step of TagManager's 16-entry
		// tables.
		soundManager.clip_Questions = new AudioClip[16];
		for (int n = 0; n < 16; n++) {
			soundManager.clip_Questions [n] = new AudioClip { name = "clip_Question_" + n };
		}
		NewObjectPooled pool = Make ("NewObjectPooled", managers).AddComponent<NewObjectPooled> ();
		// The template is not parented under the root, so it never prints. It stays inactive, and
		// NewObjectPooled.Start instantiates 5 copies of it, each of them also set inactive.
		GameObject particle = new GameObject ("FireWorkParticle");
		particle.SetActive (false);
		pool.itemsToPool = new List<ObjectPoolItem> { new ObjectPoolItem { amountToPool = 5, objectToPool = particle, shouldExpand = true } };
		pool.objPoolings = new List<GameObject> ();
		Make ("LoadingbarStartScene", managers).AddComponent<LoadingbarStartScene> ().objTextLoading = loading;
		Make ("GoogleMobileAdsDemoScript", managers).AddComponent<GoogleMobileAdsDemoScript> ();
		FBScript fb = Make ("FBScript", managers).AddComponent<FBScript> ();
		fb.txtLeaderboard = leaderboard;
		fb.listScores = new List<int> ();
		Make ("HandleFireBase", managers).AddComponent<HandleFireBase> ();

		// Must stay the last step: any field assigned after this line is missed by the scripts'
		// Awake.
		root.SetActive (true);
		return root;
	}
}
