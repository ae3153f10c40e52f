/*
 * Stands in for the scene files. Load hooks Build onto sceneLoaded and asks for a scene; when
 * Engine.Step carries out the load, Build creates either the menu or the single level layout as
 * plain objects, setting the fields an inspector would. Menu makes the audio, ad, banner and menu
 * controllers. Level makes the camera, star counter, two jailed balls, platforms and hazards, but
 * no audio or ad manager of its own, and Main and the tests load scene 0 before any level. Fill,
 * UI, Solid and Hidden are small builders used by both.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part for each scene: builds its objects in code from sceneLoaded, with the
/// values that the inspector would set.
/// </summary>
public static class Scenes
{

	/// <summary>
	/// Scene 0 is the menu; scenes 1 to 200 are the levels, one layout for all.
	/// </summary>
	public static void Load (int buildIndex)
	{
		// Removing the handler before adding it keeps exactly one subscription, so calling Load
		// again does not build each scene twice.
		SceneManager.sceneLoaded -= Build;
		SceneManager.sceneLoaded += Build;
		SceneManager.LoadScene (buildIndex);
		Frames ();
	}

	/// <summary>
	/// Two frames that take no time: the first carries out a pending load, the second starts what
	/// it built.
	/// </summary>
	public static void Frames ()
	{
		Engine.Step (0);
		Engine.Step (0);
	}

	static void Build (Scene scene)
	{
		if (scene.buildIndex == 0) {
			Menu ();
		} else {
			Level ();
		}
	}

	static void Menu ()
	{
		GameObject audio = new GameObject ("AudioCtrl");
		AudioCtrl audioCtrl = Fill (audio.AddComponent<AudioCtrl> ());
		audioCtrl.BG_audioSource = audio.AddComponent<AudioSource> ();
		audioCtrl.Event_audioSource = audio.AddComponent<AudioSource> ();
		// The background music plays on awake.
		audioCtrl.BG_audioSource.Play ();
		new GameObject ("AdmobAdsManager").AddComponent<AdmobAdsManager> ();

		// Only the menu's banner controller asks for a banner; the level's controller keeps the
		// default.
		new GameObject ("BannerMonitizer").AddComponent<BannerMonitizer> ().ShowBannerInThisStage = true;
		UI<Image> ("AudioButton");
		Fill (new GameObject ("MenuUImanager").AddComponent<MenuUImanager> ());
	}

	static void Level ()
	{
		// The MainCamera tag is what Camera.main searches for.
		new GameObject ("Main Camera") { tag = "MainCamera" }.AddComponent<Camera> ();
		UI<Image> ("AudioButton");
		new GameObject ("AudioCtrllevels").AddComponent<AudioCtrllevels> ();
		new GameObject ("BannerMonitizer").AddComponent<BannerMonitizer> ();

		GameObject drawing = new GameObject ("DrawingManager");
		drawing.AddComponent<DrawingManager> ();

		StarCtrl stars = Fill (new GameObject ("StarCtrl").AddComponent<StarCtrl> ());
		// With 30 points, the tests find 95% shown after 1.5 s, that is 1.5 of the 30 used.
		stars.MaximumPoints = 30;
		stars.GameFailedPannel = Hidden (UI<Image> ("GameFailedPannel").gameObject);
		stars.StageClearPannel = Hidden (UI<Image> ("StageClearPannel").gameObject);
		stars.HeadsUpDesplay = new GameObject ("HeadsUpDesplay");
		stars.ShareButton = Hidden (new GameObject ("ShareButton"));
		stars.FriendHelpButton = Hidden (new GameObject ("FriendHelpButton"));
		stars.DrawingManager = drawing;

		GameObject heart = new GameObject ("HeartSFX");
		GameObject female = Ball ("female", -2), male = Ball ("male", 2);
		// Each ball gets references to both balls and to the same heart and drawing objects.
		foreach (GameObject ball in new [] { female, male }) {
			playerCTRL player = ball.AddComponent<playerCTRL> ();
			player.DrawingManager = drawing;
			player.HeartSFX = heart;
			player.male = male;
			player.female = female;
			player.hasJail = true;
		}

		new GameObject ("HintPannel");
		new GameObject ("ShoppingPannel");
		new GameObject ("hint_Ads_Shoping").AddComponent<hint_Ads_Shoping> ().hint = Hidden (new GameObject ("hint"));

		pingpong mover = Solid ("shape", "shape").AddComponent<pingpong> ();
		mover.Xmov = true;
		mover.speed = 2;
		mover.DistanceMove = 3;
		new GameObject ("spinner").AddComponent<Rotating> ().Speed = 90;
		Solid ("thrower", "Untagged").AddComponent<throwerctrl> ().AmountOfForce = 500;

		GameObject body = new GameObject ("body");
		body.AddComponent<SpriteRenderer> ();
		DropAfterSomeTime drop = Fill (body.AddComponent<DropAfterSomeTime> ());
		drop.DropAfterTime = 5;
		// rb is not public, so reflection sets it to the body's own Rigidbody2D, as the inspector
		// would.
		typeof (DropAfterSomeTime).GetField ("rb", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (drop, body.AddComponent<Rigidbody2D> ());

		Solid ("key", "key");
		Solid ("wall", "DestropPlayer");
	}

	static GameObject Ball (string name, float x)
	{
		GameObject ball = Solid (name, name);
		ball.transform.position = new Vector3 (x, 0, 0);
		ball.AddComponent<Rigidbody2D> ().isKinematic = true;
		ball.AddComponent<Animator> ();
		// The jail is built hidden as the ball's only child, so GetChild (0) in Program and the
		// tests reaches it.
		Hidden (new GameObject ("jail")).transform.SetParent (ball.transform);
		return ball;
	}

	static GameObject Solid (string name, string tag)
	{
		GameObject solid = new GameObject (name) { tag = tag };
		solid.AddComponent<CircleCollider2D> ();
		return solid;
	}

	static GameObject Hidden (GameObject target)
	{
		target.SetActive (false);
		return target;
	}

	static T UI<T> (string name) where T : Component, new ()
	{
		return new GameObject (name).AddComponent<T> ();
	}

	/// <summary>
	/// Gives each public sprite, clip, image, text and button field a blank placeholder named after
	/// the field.
	/// </summary>
	static T Fill<T> (T component) where T : Component
	{
		// typeof (T) is the type named at the call. A field matches only when its type is exactly
		// one of the five, so a field of a derived type is left as it was. A public Text field
		// named text_1_100, for example, becomes a new active object of that name carrying a Text,
		// which GameObject.Find can then reach.
		foreach (FieldInfo field in typeof (T).GetFields ()) {
			if (field.FieldType == typeof (Sprite))
				field.SetValue (component, new Sprite { name = field.Name });
			if (field.FieldType == typeof (AudioClip))
				field.SetValue (component, new AudioClip { name = field.Name });
			if (field.FieldType == typeof (Image))
				field.SetValue (component, UI<Image> (field.Name));
			if (field.FieldType == typeof (Text))
				field.SetValue (component, UI<Text> (field.Name));
			if (field.FieldType == typeof (Button))
				field.SetValue (component, UI<Button> (field.Name));
		}
		return component;
	}
}
