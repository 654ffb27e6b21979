// The start: builds and loads GameSceneMod on the engine stand-in, then plays it from typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	/// <summary>
	/// One frame runs before the first command, so the built objects exist when input is read.
	/// </summary>
	public static void Main () {
		GameSceneMod.Register();
		Engine.LoadScene("GameSceneMod");
		Engine.Step();
		string line;
		// Stops at end of input or once Engine.Quit is true; the quit command returns directly.
		while (!Engine.Quit && (line = Console.ReadLine()) != null) {
			// Splits at the first space only, so in "type two words" the argument keeps its inner
			// space; the line is trimmed first.
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0]) {
			case "quit": return;
			case "click": Click(arg); break;
			case "tap":
				string[] xy = arg.Split(' ');
				// Invariant culture makes "1.5" parse the same on every locale; a missing Y throws
				// IndexOutOfRangeException, which nothing here catches.
				Engine.Touch(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
				Engine.Step();
				break;
			case "key":
				// ignoreCase true lets "key escape" give KeyCode.Escape; an unknown name throws
				// ArgumentException.
				Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				Engine.Step();
				break;
			case "type":
				// GameObject.Find sees only active objects, so the label is found only while its
				// pop-up panel is showing.
				UILabel input = GameObject.Find("Input") ? GameObject.Find("Input").GetComponent<UILabel>() : null;
				if (input != null) input.text = arg; else Console.WriteLine("no input label is showing");
				break;
			// Advances play by the given seconds, e.g. "wait 0.5".
			case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "show": Show(); break;
			case "": break;
			default: Console.WriteLine("commands: click NAME, tap X Y, key NAME, type TEXT, wait S, show, quit"); break;
			}
		}
	}

	// NAME may be a path such as LeaderBoardPanel/Close. A panel in front takes the clicks: while one is
	// showing, only its own buttons act (the name pop-up before the leaderboard before the board).
	public static void Click (string name) {
		// Find accepts a path such as LeaderBoardPanel/Close and, like the panel lookups, matches
		// only active objects.
		GameObject target = GameObject.Find(name), front = null;
		foreach (string panel in new[] { "HomePanel", "LeaderBoardPanel", "PopUpInputPanel" })
			if (GameObject.Find(panel)) front = GameObject.Find(panel);
		// A target needs an enabled BoxCollider and, while a front panel is active, must lie
		// inside it; e.g. Play under MainMenuPanel is refused while HomePanel shows, and
		// DontRequireReceiver keeps objects without an OnClick handler from raising an error.
		if (target == null) Console.WriteLine("no active object named " + name);
		else if (target.GetComponent<BoxCollider>() == null || !target.GetComponent<BoxCollider>().enabled
			|| (front != null && !target.transform.IsChildOf(front.transform))) Console.WriteLine(name + " can't be clicked now");
		else target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}

	static void Show () {
		SceneSetup setup = SceneSetup.instance;
		Console.WriteLine("screen " + setup.currentScreen + ", timeScale " + Time.timeScale + ", score " + ScoreManager.Score);
		// Enemy tags sit on each walking enemy's Collider child, so its parent's name is printed
		// instead.
		foreach (string tag in new[] { "Player", "Enemy", "Eagle", "Bull", "Absorber", "Bullet" })
			foreach (GameObject g in GameObject.FindGameObjectsWithTag(tag))
				Console.WriteLine("  " + tag + " " + (tag == "Enemy" ? g.transform.parent.name : g.name) + " at " + g.transform.position);
		foreach (string tag in new[] { "UI", "MainCamera" }) Widgets(GameObject.FindGameObjectWithTag(tag).transform);
	}

	static void Widgets (Transform t) {
		// An inactive object ends the walk for its whole subtree, so hidden panels and their
		// widgets are never printed.
		if (!t.gameObject.activeSelf) return;
		UILabel label = t.GetComponent<UILabel>();
		UISprite sprite = t.GetComponent<UISprite>();
		if (label != null) Console.WriteLine("  label " + t.name + ": \"" + label.text + "\"");
		if (sprite != null) Console.WriteLine("  sprite " + t.name + ": " + sprite.spriteName);
		if (t.GetComponent<UIButton>() != null) Console.WriteLine("  button " + t.name);
		if (t.GetComponent<UIToggle>() != null) Console.WriteLine("  toggle " + t.name + ": " + (t.GetComponent<UIToggle>().value ? "on" : "off"));
		// Children are visited depth-first, in their order under t.
		for (int i = 0; i < t.childCount; i++) Widgets(t.GetChild(i));
	}
}
