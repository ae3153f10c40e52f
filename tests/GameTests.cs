/*
 * Drives the game through the scenes that Scenes builds, one behaviour per test. Each test loads
 * scenes and steps the engine in 0.02 s frames. It hands in contacts through Engine.Collide and
 * Engine.Trigger. It then checks object state, saved PlayerPrefs values, and the sound and ad
 * lines printed to the console. The constructor empties the world, deletes saved progress and
 * captures the console, and Dispose restores the console. Because the engine, PlayerPrefs and the
 * rewarded ad instance are static, tests are not run in parallel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test plays the scenes that the example builds, from an empty world and no saved progress.
/// </summary>
public class GameTests : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// DeleteAll also rewrites the prefs file on disk, so progress from an earlier test or run does
	/// not carry over.
	/// </summary>
	public GameTests ()
	{
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		Console.SetOut (output);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
	}

	/// <summary>
	/// The menu is loaded first because a level builds no audio or ad manager of its own.
	/// </summary>
	static void Level (int buildIndex)
	{
		Scenes.Load (0);
		Scenes.Load (buildIndex);
	}

	static void Wait (float seconds)
	{
		for (int i = 0; i < Math.Round (seconds * 50); i++) {
			Engine.Step (0.02f);
		}
	}

	static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	static void Meet ()
	{
		Engine.Collide (Find ("female"), Find ("male"), new Vector2 (0, 1));
	}

	/// <summary>
	/// Counts whole printed lines after trimming, so a line ending in a carriage return still
	/// matches, and a sound printed twice counts 2.
	/// </summary>
	int Printed (string line)
	{
		return output.ToString ().Split ('\n').Count (printed => printed.Trim () == line);
	}

	static MenuUImanager Menu ()
	{
		return Find ("MenuUImanager").GetComponent<MenuUImanager> ();
	}

	/// <summary>
	/// Gives three stars per scene from scene 1, with the remainder on the last scene: 50 gives
	/// scenes 1 to 16 three each and scene 17 two.
	/// </summary>
	static void SaveStars (int total)
	{
		for (int scene = 1; total > 0; scene++, total -= 3) {
			PlayerPrefs.SetInt ("StarCollectedInTheScene" + scene, Math.Min (3, total));
		}
	}

	[Fact]
	public void MenuSumsTheStarsAndUnlocksPacks ()
	{
		SaveStars (50);
		// Scene 30 falls in the second pack of 25 levels, so the total is 51, the first pack shows
		// 50 of its 75 and the second shows 1.
		PlayerPrefs.SetInt ("StarCollectedInTheScene30", 1);
		Scenes.Load (0);
		MenuUImanager menu = Menu ();
		Assert.Equal ("51", menu.TotalCoinEarned.text);
		Assert.Equal ("50/75", menu.text_1_100.text);
		Assert.True (menu.Level_101_200.interactable);
		Assert.Equal ("1/75", menu.text_101_200.text);
		Assert.False (menu.Level_201_300.interactable);
		Assert.Equal ("needs 100\nstars to\nunlock", menu.text_201_300.text);
	}

	[Theory]
	[InlineData (99, false)]
	[InlineData (100, true)]
	public void ThirdPackOpensAtAHundredStars (int stars, bool open)
	{
		SaveStars (stars);
		Scenes.Load (0);
		Assert.Equal (open, Menu ().Level_201_300.interactable);
	}

	[Fact]
	public void MusicToggleSwapsTheButtonSavesTheStateAndMutesSounds ()
	{
		Scenes.Load (0);
		AudioCtrl audio = AudioCtrl.instance;
		Menu ().Toggle_Music ();
		Assert.Same (audio.music_off, Find ("AudioButton").GetComponent<Image> ().sprite);
		Assert.Equal (0, PlayerPrefs.GetInt ("musicSaveStae"));
		Assert.False (audio.BG_audioSource.isPlaying);

		// The muted state carries into the level: the level's button still shows the off sprite,
		// and a bounce on the shape prints no sound.
		Scenes.Load (1);
		Assert.Same (audio.music_off, Find ("AudioButton").GetComponent<Image> ().sprite);
		Engine.Collide (Find ("female"), Find ("shape"), Vector2.zero);
		Assert.DoesNotContain ("[sound]", output.ToString ());

		Find ("AudioCtrllevels").GetComponent<AudioCtrllevels> ().bg_music_off ();
		Assert.Same (audio.music_on, Find ("AudioButton").GetComponent<Image> ().sprite);
		Assert.Equal (1, PlayerPrefs.GetInt ("musicSaveStae"));
		Assert.True (audio.BG_audioSource.isPlaying);
	}

	[Fact]
	public void AudioObjectSurvivesSceneLoads ()
	{
		Level (1);
		AudioCtrl first = AudioCtrl.instance;
		AdmobAdsManager ads = AdmobAdsManager.instance;
		StarCtrl.instance.LoadMenu ();
		// This step carries out the menu load, whose build makes a second AudioCtrl object. That
		// copy is found before the next step and must be gone after it, with the first instance
		// still current.
		Engine.Step (0);
		GameObject copy = GameObject.FindGameObjectsWithTag ("Untagged").Single (o => o.name == "AudioCtrl" && o != first.gameObject);
		Engine.Step (0);
		Assert.True (copy == null);
		Assert.Same (first, AudioCtrl.instance);
		Assert.Same (ads, AdmobAdsManager.instance);
		Assert.Equal (2, ads.AdsCounter);
	}

	[Fact]
	public void StarsDropAsTheTimerRuns ()
	{
		Level (1);
		StarCtrl stars = StarCtrl.instance;
		Wait (1.5f);
		Assert.Equal ("95%", stars.PoinPersentText.text);
		Assert.Equal (0.95f, stars.healthBar.transform.localScale.x, 3);
		// The waits add up: 3 stars remain at 2.8 s, 2 at 3 s, 1 at 6 s and none at 12 s.
		foreach (var (seconds, left) in new [] { (1.3f, 3), (0.2f, 2), (3f, 1), (6f, 0) }) {
			Wait (seconds);
			Assert.Equal (left, stars.currentstars);
		}
		Assert.Same (stars.noStarSprite, stars.star03.sprite);
		// At 31 s the 30-point timer has run out, so the percentage must stop changing.
		Wait (19);
		string stopped = stars.PoinPersentText.text;
		Wait (2);
		Assert.Equal (stopped, stars.PoinPersentText.text);
	}

	[Fact]
	public void BallsMeetingClearsTheStage ()
	{
		Level (2);
		StarCtrl stars = StarCtrl.instance;
		Wait (4);
		Rigidbody2D male = Find ("male").GetComponent<Rigidbody2D> ();
		male.isKinematic = false;
		male.velocity = new Vector2 (1, 2);
		Meet ();
		Assert.Equal (1, Printed ("[sound] WhenBallsMeet"));
		// The heart effect appears at the contact point that Meet passes, (0, 1).
		Assert.Equal (1f, Find ("HeartSFX(Clone)").transform.position.y);
		foreach (string ball in new [] { "female", "male" }) {
			Rigidbody2D body = Find (ball).GetComponent<Rigidbody2D> ();
			Assert.True (body.isKinematic);
			Assert.Equal (RigidbodyConstraints2D.FreezeAll, body.constraints);
			Assert.Equal (0f, body.velocity.x);
		}
		Assert.False (Find ("DrawingManager").GetComponent<DrawingManager> ().enabled);
		Assert.False (Find ("shape").GetComponent<pingpong> ().Sholdlmove);
		Assert.Null (Find ("HintPannel"));
		Assert.Null (Find ("ShoppingPannel"));

		// The clear panel appears between 1.4 s and 1.6 s after the meeting.
		Wait (1.4f);
		Assert.Null (Find ("StageClearPannel"));
		Wait (0.2f);
		Assert.NotNull (Find ("StageClearPannel"));
		Assert.Null (Find ("HeadsUpDesplay"));
		Assert.NotNull (Find ("ShareButton"));
		Assert.NotSame (stars.noStarSprite, stars.star02GameOver.sprite);
		Assert.Same (stars.noStarSprite, stars.star03GameOver.sprite);
		Assert.Equal (2, PlayerPrefs.GetInt ("StarCollectedInTheScene2"));
	}

	[Fact]
	public void ReplayKeepsTheBetterRecordAndNothingHappensAfterTheEnd ()
	{
		PlayerPrefs.SetInt ("StarCollectedInTheScene2", 3);
		Level (2);
		Wait (4);
		Meet ();
		Engine.Collide (Find ("female"), Find ("wall"), Vector2.zero);
		Wait (2);
		Assert.Equal (3, PlayerPrefs.GetInt ("StarCollectedInTheScene2"));
		Assert.Equal (0, Printed ("[sound] WhenBallsTouchesSidesAndDestroyed"));
		Assert.Null (Find ("GameFailedPannel"));
	}

	[Fact]
	public void BallHittingTheWallFailsTheStage ()
	{
		Level (1);
		GameObject male = Find ("male"), camera = Find ("Main Camera");
		Engine.Collide (male, Find ("wall"), Vector2.zero);
		Assert.Equal (1, Printed ("[sound] WhenBallsTouchesSidesAndDestroyed"));
		Assert.True (male.GetComponent<Animator> ().GetBool ("die"));
		Assert.NotNull (Find ("FriendHelpButton"));
		Assert.Null (Find ("HeadsUpDesplay"));

		// One 0.1 s frame into the failure, the camera is shaken off the origin. It is back at
		// zero once the fail panel shows, between 0.4 s and 0.7 s after the hit.
		Engine.Step (0.1f);
		Assert.NotEqual (Vector3.zero, camera.transform.position);
		Meet ();
		Assert.Equal (0, Printed ("[sound] WhenBallsMeet"));
		Wait (0.3f);
		Assert.Null (Find ("GameFailedPannel"));
		Wait (0.3f);
		Assert.NotNull (Find ("GameFailedPannel"));
		Assert.Equal (Vector3.zero, camera.transform.position);
		Assert.Equal (0, PlayerPrefs.GetInt ("StarCollectedInTheScene1"));
	}

	/// <summary>
	/// Level 25 ends the first pack. With 60 stars saved, next goes to the menu, scene 0. One more
	/// saved star, or the stars won by clearing the level, lead to level 26 instead. Scene 3 simply
	/// goes to 4, and scene 175 with 450 stars goes to 176.
	/// </summary>
	[Theory]
	[InlineData (3, 0, false, 4)]
	[InlineData (25, 60, false, 0)]
	[InlineData (25, 61, false, 26)]
	[InlineData (25, 60, true, 26)]
	[InlineData (175, 450, false, 176)]
	public void NextLevelLoadsTheNextSceneOrTheMenuAfterAPack (int scene, int saved, bool cleared, int loaded)
	{
		SaveStars (saved);
		Level (scene);
		if (cleared) {
			Meet ();
			Wait (2);
		}
		StarCtrl.instance.LoadNextLevel ();
		Scenes.Frames ();
		Assert.Equal (loaded, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void RestartReloadsWithAFreshTimerAndMenuLoadsSceneZero ()
	{
		Level (7);
		Wait (6);
		StarCtrl.instance.RestartLevel ();
		Scenes.Frames ();
		Assert.Equal (7, SceneManager.GetActiveScene ().buildIndex);
		Assert.Equal (StarCtrl.instance.MaximumPoints, StarCtrl.instance.usedpoints);
		StarCtrl.instance.LoadMenu ();
		Scenes.Frames ();
		Assert.Equal (0, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void KeyOpensBothJails ()
	{
		Level (1);
		GameObject[] balls = { Find ("female"), Find ("male") };
		Assert.True (balls [0].transform.GetChild (0).gameObject.activeSelf);
		Assert.True (balls [0].GetComponent<Rigidbody2D> ().isKinematic);
		Engine.Trigger (balls [0], Find ("key"));
		Engine.Step (0);
		foreach (GameObject ball in balls) {
			Assert.False (ball.transform.GetChild (0).gameObject.activeSelf);
			Assert.False (ball.GetComponent<Rigidbody2D> ().isKinematic);
		}
		Assert.Null (Find ("key"));
	}

	[Fact]
	public void BallBouncingOnTheShapePlaysTheTapSound ()
	{
		Level (1);
		Engine.Collide (Find ("female"), Find ("shape"), Vector2.zero);
		Assert.Equal (1, Printed ("[sound] WhenBallTabs"));
	}

	[Fact]
	public void ThrowerLaunchesBallsAlongItsUp ()
	{
		Level (1);
		GameObject thrower = Find ("thrower"), female = Find ("female");
		// Rotated by 90, the thrower's up is (-sin 90, cos 90) = (-1, 0). A push of 500 × 0.02 =
		// 10 therefore leaves the ball at (-10, 0): its old (3, -7) is replaced, not added to.
		float push = thrower.GetComponent<throwerctrl> ().AmountOfForce * 0.02f;
		thrower.transform.Rotate (0, 0, 90);
		female.GetComponent<Rigidbody2D> ().velocity = new Vector2 (3, -7);
		Engine.Collide (female, thrower, Vector2.zero);
		Assert.Equal (-push, female.GetComponent<Rigidbody2D> ().velocity.x, 3);
		Assert.Equal (0f, female.GetComponent<Rigidbody2D> ().velocity.y, 3);

		// A box that is not a ball keeps its velocity when it touches the thrower.
		GameObject box = new GameObject ("box");
		box.AddComponent<CircleCollider2D> ();
		box.AddComponent<Rigidbody2D> ().velocity = new Vector2 (3, -7);
		Engine.Collide (box, thrower, Vector2.zero);
		Assert.Equal (-7f, box.GetComponent<Rigidbody2D> ().velocity.y);
	}

	[Fact]
	public void PlatformsPingPongUntilTheLevelEnds ()
	{
		Level (1);
		Transform shape = Find ("shape").transform;
		pingpong left = new GameObject ("left") { tag = "shape" }.AddComponent<pingpong> ();
		left.Xmov = left.MoveFromRightToLeft = true;
		left.speed = 2;
		left.DistanceMove = 3;
		Engine.Step (0);
		Wait (2.3f);
		// Speed 2 for 2.3 s is 4.6 units of travel over a distance of 3, folded back to 3 - |4.6 -
		// 3| = 1.4. The right-to-left platform mirrors this at -1.4.
		Assert.Equal (1.4f, shape.position.x, 2);
		Assert.Equal (-1.4f, left.transform.position.x, 2);
		Meet ();
		Wait (0.5f);
		Assert.Equal (1.4f, shape.position.x, 2);
		Assert.Equal (-1.4f, left.transform.position.x, 2);
	}

	[Fact]
	public void SpinnerTurnsAtItsSpeed ()
	{
		Level (1);
		Wait (2);
		GameObject spinner = Find ("spinner");
		Assert.Equal (spinner.GetComponent<Rotating> ().Speed * 2, spinner.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void BodyCountsDownThenDrops ()
	{
		Level (1);
		DropAfterSomeTime drop = Find ("body").GetComponent<DropAfterSomeTime> ();
		Rigidbody2D body = drop.GetComponent<Rigidbody2D> ();
		// At 1.3 s the countdown shows _4 and the body is held. By 5.3 s, past DropAfterTime 5, it
		// has dropped and shows _0.
		Wait (1.3f);
		Assert.Same (drop._4, drop.sr.sprite);
		Assert.True (body.isKinematic);
		Wait (4);
		Assert.False (body.isKinematic);
		Assert.Same (drop._0, drop.sr.sprite);
	}

	[Fact]
	public void OnlyEveryFifthInterstitialCallShowsAnAd ()
	{
		Level (1);
		Meet ();
		Wait (2);
		StarCtrl.instance.RestartLevel ();
		Scenes.Frames ();
		StarCtrl.instance.LoadNextLevel ();
		Scenes.Frames ();
		Engine.Collide (Find ("male"), Find ("wall"), Vector2.zero);
		Wait (1);
		Assert.Equal (0, Printed ("[ad] interstitial"));
		StarCtrl.instance.LoadMenu ();
		Scenes.Frames ();
		Assert.Equal (1, Printed ("[ad] interstitial"));

		Scenes.Load (1);
		// The loop numbers its calls from 6 because five calls came before it: a clear, a restart,
		// a next, a failure and the menu, and only the fifth showed an ad. The menu call after the
		// loop is the tenth, and its ad prints before any frame runs.
		for (int call = 6; call <= 9; call++) {
			StarCtrl.instance.RestartLevel ();
			Scenes.Frames ();
		}
		Assert.Equal (1, Printed ("[ad] interstitial"));
		StarCtrl.instance.LoadMenu ();
		Assert.Equal (2, Printed ("[ad] interstitial"));
	}

	[Fact]
	public void BannerShowsThreeSecondsIntoTheMenuOrAStageThatAsksForIt ()
	{
		Scenes.Load (0);
		Wait (1);
		Scenes.Load (1);
		Wait (3);
		Assert.Equal (0, Printed ("[ad] banner shown"));
		StarCtrl.instance.LoadMenu ();
		Scenes.Frames ();
		Wait (2.9f);
		Assert.Equal (0, Printed ("[ad] banner shown"));
		Wait (0.2f);
		Assert.Equal (1, Printed ("[ad] banner shown"));

		Scenes.Load (2);
		new GameObject ("BannerMonitizer").AddComponent<BannerMonitizer> ().ShowBannerInThisStage = true;
		Wait (3.1f);
		Assert.Equal (2, Printed ("[ad] banner shown"));
	}

	[Fact]
	public void RemovedAdsShowNoBannerAndNoInterstitial ()
	{
		PlayerPrefs.SetInt ("REMOVEADS", 1);
		Scenes.Load (0);
		Wait (4);
		Scenes.Load (1);
		for (int call = 1; call <= 5; call++) {
			StarCtrl.instance.RestartLevel ();
			Scenes.Frames ();
		}
		Assert.DoesNotContain ("[ad]", output.ToString ());
		// Five restarts reach a fifth interstitial call, yet with REMOVEADS saved nothing prints
		// and AdsCounter stays at 1.
		Assert.Equal (1, AdmobAdsManager.instance.AdsCounter);
	}

	[Fact]
	public void RewardedVideoShowsTheLevelsHintAndCanBeWatchedAgain ()
	{
		Level (1);
		AdmobAdsManager.instance.ShowRewardedVideo ();
		StarCtrl.instance.RestartLevel ();
		Scenes.Frames ();
		Assert.Null (Find ("hint"));
		// The first video's hint went away with the restarted scene. A second video still plays,
		// so a shown ad is loaded again, and it reveals the new level's hint.
		AdmobAdsManager.instance.ShowRewardedVideo ();
		Assert.Equal (2, Printed ("[ad] rewarded video"));
		Assert.NotNull (Find ("hint"));
	}
}
