using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console player: does the engine's part. It builds the scene, runs it in real time and takes
/// typed lines: a visible button's label clicks it; escape, pause, resume, unfocus, focus, look and
/// quit. After each line it prints the screen.
/// </summary>
public static class Program {
	public static void Main () {
		GameObject root = Scene.Build ();
		BlockingCollection<string> lines = new BlockingCollection<string> ();
		Thread reader = new Thread (() => {
			string line;
			while ((line = Console.ReadLine ()) != null) {
				lines.Add (line.Trim ());
			}
			lines.CompleteAdding ();
		});
		reader.IsBackground = true;
		reader.Start ();
		Engine.Step (0.1f);
		Console.Write (Screen (root));
		Stopwatch clock = Stopwatch.StartNew ();
		double stepped = 0;
		while (!Engine.quit) {
			for (; clock.Elapsed.TotalSeconds - stepped >= 0.02; stepped += 0.02) {
				Engine.Step (0.02f);
			}
			string typed;
			if (lines.TryTake (out typed, 10)) {
				Console.WriteLine ("> " + typed);
				Handle (root, typed.ToLowerInvariant ());
				Engine.Step (0.02f);
				stepped += 0.02;
				Console.Write (Screen (root));
			} else if (lines.IsCompleted) {
				Application.Quit ();
			}
		}
	}

	static void Handle (GameObject root, string typed) {
		if (typed == "escape") {
			Engine.HoldKey (KeyCode.Escape);
		} else if (typed == "pause" || typed == "resume") {
			Engine.Pause (typed == "pause");
		} else if (typed == "unfocus" || typed == "focus") {
			Engine.Focus (typed == "focus");
		} else if (typed == "quit") {
			Application.Quit ();
		} else if (typed != "look") {
			Button button = FindButton (root, typed);
			if (button == null) {
				Console.WriteLine ("No button to click: " + typed);
			} else if (button.interactable) {
				button.onClick.Invoke ();
			}
		}
	}

	/// <summary>
	/// The last visible button with that label, as later objects are drawn on top; only those in the
	/// tutorial's highlight layer while it shows.
	/// </summary>
	public static Button FindButton (GameObject root, string label) {
		return Search (Scene.highlightLayer.activeInHierarchy ? Scene.highlightLayer : root, label);
	}

	static Button Search (GameObject root, string label) {
		Button found = null;
		foreach (Transform child in root.transform) {
			if (child.gameObject.activeSelf) {
				Button button = child.GetComponent<Button> ();
				if (button != null && string.Equals (child.gameObject.name, label, StringComparison.OrdinalIgnoreCase)) {
					found = button;
				}
				found = Search (child.gameObject, label) ?? found;
			}
		}
		return found;
	}

	/// <summary>
	/// One line per visible panel: its name, then its texts, buttons (disabled ones marked) and sprites.
	/// </summary>
	public static string Screen (GameObject root) {
		StringBuilder sb = new StringBuilder ("----\n");
		foreach (Transform child in root.transform) {
			if (child.gameObject.activeSelf && child.gameObject.name != "Managers") {
				ShowPanel (child.gameObject, sb);
			}
		}
		return sb.ToString ();
	}

	static void ShowPanel (GameObject panel, StringBuilder sb) {
		List<string> items = new List<string> ();
		List<GameObject> panels = new List<GameObject> ();
		Collect (panel, items, panels);
		if (items.Count > 0 || panel.transform.childCount == 0) {
			sb.Append (panel.name).Append (items.Count > 0 ? ": " : "").Append (string.Join (" | ", items)).Append ('\n');
		}
		foreach (GameObject inner in panels) {
			ShowPanel (inner, sb);
		}
	}

	static void Collect (GameObject obj, List<string> items, List<GameObject> panels) {
		foreach (Transform child in obj.transform) {
			if (!child.gameObject.activeSelf) {
				continue;
			}
			string item = Describe (child.gameObject);
			if (item == null) {
				panels.Add (child.gameObject);
				continue;
			}
			if (item != "") {
				items.Add (item);
			}
			Collect (child.gameObject, items, panels);
		}
	}

	static string Describe (GameObject obj) {
		Button button = obj.GetComponent<Button> ();
		Image image = obj.GetComponent<Image> ();
		Text text = obj.GetComponent<Text> ();
		List<string> parts = new List<string> ();
		if (button != null) {
			parts.Add ("[" + obj.name + "]" + (button.interactable ? "" : " (disabled)"));
		}
		if (image != null && image.sprite != null) {
			parts.Add ((button == null ? obj.name + " " : "") + image.sprite.name);
		}
		if (text != null && text.text != "") {
			parts.Add (text.text.TrimEnd ().Replace ("\n", "; "));
		}
		return button == null && image == null && text == null ? null : string.Join (" ", parts);
	}
}
