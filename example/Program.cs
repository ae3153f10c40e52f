/*
 * Runs the game as a text loop. Scene 0 is loaded and its state printed. Each input line is then
 * split into a command word and an optional number and carried out by Command. Two zero-time
 * frames follow, so a scene load the command asked for takes effect before State prints. Command
 * returns null on success or a reason for refusing, and that reason is printed instead of the
 * state. State and Ball only read objects that Scenes builds, finding them by name.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game at the menu, then reads one command a line and prints the state after each.
/// </summary>
public static class Program
{

	static void Main ()
	{
		Scenes.Load (0);
		Console.WriteLine (State ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			// A command without a number gets "0", so Command's number check passes for commands
			// such as next that ignore it.
			string refused = Command (words [0], words.Length > 1 ? words [1] : "0");
			Scenes.Frames ();
			Console.WriteLine (refused ?? State ());
		}
	}

	/// <summary>
	/// Carries out one command; returns why not when it does not fit the scene.
	/// </summary>
	static string Command (string name, string argument)
	{
		bool inLevel = SceneManager.GetActiveScene ().buildIndex > 0;
		float number;
		// The argument is parsed before the command is known, so a non-numeric second word is
		// refused even for commands that take no number.
		if (!float.TryParse (argument, out number)) {
			return "not a number: " + argument;
		}
		switch (name) {
		case "play":
			if (inLevel) {
				return "play is for the menu";
			}
			// Only whole numbers from 1 to 200 are levels: 2.5 fails the number % 1 check, and 0
			// or 201 fall outside the range.
			if (number < 1 || number > 200 || number % 1 != 0) {
				return "there is no level " + argument;
			}
			// Each pack button covers 25 levels: level 26 gives (26 - 1) / 25 = 1, the second
			// button, and level 200 gives 7, the last of the eight.
			if (!Packs (Menu ()) [((int) number - 1) / 25].interactable) {
				return "the pack of level " + argument + " is locked";
			}
			SceneManager.LoadScene ((int) number);
			return null;
		case "wait":
			// Each step is 0.02 s, so seconds are turned into steps by times 50 and rounded: wait
			// 1.5 runs 75 steps, and a zero or negative wait runs none.
			for (int i = 0; i < Math.Round (number * 50); i++) {
				Engine.Step (0.02f);
			}
			return null;
		case "music":
			if (inLevel) {
				GameObject.Find ("AudioCtrllevels").GetComponent<AudioCtrllevels> ().bg_music_off ();
			} else {
				Menu ().Toggle_Music ();
			}
			return null;
		}
		if (!inLevel) {
			return name + " is not a command of the menu";
		}
		switch (name) {
		case "meet":
			return Touch ("female", "male");
		case "wall":
			return Touch ("male", "wall");
		case "shape":
			return Touch ("female", "shape");
		case "throw":
			return Touch ("female", "thrower");
		case "key":
			if (GameObject.Find ("key") == null) {
				return "the key is gone";
			}
			Engine.Trigger (GameObject.Find ("female"), GameObject.Find ("key"));
			return null;
		case "next":
			StarCtrl.instance.LoadNextLevel ();
			return null;
		case "restart":
			StarCtrl.instance.RestartLevel ();
			return null;
		case "menu":
			StarCtrl.instance.LoadMenu ();
			return null;
		case "video":
			AdmobAdsManager.instance.ShowRewardedVideo ();
			return null;
		}
		return "unknown command: " + name;
	}

	static string Touch (string ball, string other)
	{
		GameObject a = GameObject.Find (ball), b = GameObject.Find (other);
		// The contact point is the midpoint of the two positions; for the balls as placed at x -2
		// and 2, that is the origin.
		Engine.Collide (a, b, (a.transform.position + b.transform.position) * 0.5f);
		return null;
	}

	static MenuUImanager Menu ()
	{
		return GameObject.Find ("MenuUImanager").GetComponent<MenuUImanager> ();
	}

	static Button[] Packs (MenuUImanager menu)
	{
		return new [] { menu.Level_1_100, menu.Level_101_200, menu.Level_201_300, menu.Level_301_400, menu.Level_401_500, menu.Level_501_600, menu.Level_601_700, menu.Level_701_800 };
	}

	static string State ()
	{
		if (SceneManager.GetActiveScene ().buildIndex == 0) {
			MenuUImanager menu = Menu ();
			// The texts are listed in the same order as the buttons of Packs, so index i pairs
			// each text with its own button's open or locked state.
			Text[] texts = { menu.text_1_100, menu.text_101_200, menu.text_201_300, menu.text_301_400, menu.text_401_500, menu.text_501_600, menu.text_601_700, menu.text_701_800 };
			return "menu: stars " + menu.TotalCoinEarned.text + " | " + string.Join (" | ", texts.Select ((text, i) => text.text.Replace ('\n', ' ') + (Packs (menu) [i].interactable ? " (open)" : " (locked)")));
		}
		StarCtrl stars = StarCtrl.instance;
		string[] panels = { "HeadsUpDesplay", "HintPannel", "ShoppingPannel", "StageClearPannel", "GameFailedPannel", "ShareButton", "FriendHelpButton", "hint" };
		SpriteRenderer countdown = GameObject.Find ("body").GetComponent<SpriteRenderer> ();
		return "level " + SceneManager.GetActiveScene ().buildIndex + ": " + stars.PoinPersentText.text
			+ ", stars " + new [] { stars.star01, stars.star02, stars.star03 }.Count (star => star.sprite != stars.noStarSprite)
			+ " | showing " + string.Join (", ", panels.Where (panel => GameObject.Find (panel) != null))
			+ " | progress " + stars.progressText.text + " | music " + (AudioCtrl.instance.BG_audioSource.isPlaying ? "on" : "off")
			+ "\n  platform x " + GameObject.Find ("shape").transform.position.x.ToString ("0.00")
			+ ", spinner " + GameObject.Find ("spinner").transform.eulerAngles.z.ToString ("0")
			+ ", countdown " + (countdown.sprite == null ? "-" : countdown.sprite.name) + (countdown.GetComponent<Rigidbody2D> ().isKinematic ? " (held)" : " (dropped)")
			+ ", " + Ball ("female") + ", " + Ball ("male");
	}

	static string Ball (string name)
	{
		GameObject ball = GameObject.Find (name);
		Rigidbody2D body = ball.GetComponent<Rigidbody2D> ();
		// Child 0 is the jail object that Scenes attaches to each ball, so a ball counts as jailed
		// while that child is active.
		return name + " v (" + body.velocity.x.ToString ("0.##") + ", " + body.velocity.y.ToString ("0.##") + ")"
			+ (body.isKinematic ? " kinematic" : "") + (ball.transform.GetChild (0).gameObject.activeSelf ? " jailed" : "");
	}
}
