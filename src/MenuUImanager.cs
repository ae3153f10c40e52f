/*
 * Builds the level-pack menu from saved star counts. Start first writes the locked labels and
 * disables every pack button except the first. It then sums the stars stored per scene under
 * numbered PlayerPrefs keys, shows that total, and calls GoForLockingUnlocking. That pass
 * re-enables each pack whose threshold the total meets and replaces its label with the pack's own
 * star count. The steps must stay in this order, because the unlock pass overwrites the locked
 * state set just before it.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuUImanager : MonoBehaviour
{

	public Button Level_1_100;
	public Button Level_101_200;
	public Button Level_201_300;
	public Button Level_301_400;
	public Button Level_401_500;
	public Button Level_501_600;
	public Button Level_601_700;
	public Button Level_701_800;


	public Text TotalCoinEarned, text_1_100, text_101_200, text_201_300, text_301_400, text_401_500, text_501_600, text_601_700, text_701_800;

	public int totalStar = 0;


	void Start ()
	{

		text_101_200.text = "needs 50\nstars to\nunlock";
		text_201_300.text = "needs 100\nstars to\nunlock";
		text_301_400.text = "needs 150\nstars to\nunlock";
		text_401_500.text = "needs 200\nstars to\nunlock";
		text_501_600.text = "needs 250\nstars to\nunlock";
		text_601_700.text = "needs 300\nstars to\nunlock";
		text_701_800.text = "needs 350\nstars to\nunlock";	 

		Level_101_200.interactable = Level_201_300.interactable =
			Level_301_400.interactable = Level_401_500.interactable =
			Level_501_600.interactable = Level_601_700.interactable =
			Level_701_800.interactable = false;


		// PlayerPrefs.GetInt returns 0 for keys never written, so summing scenes 1 to 1000 counts
		// only scenes the player has scored.
		for (int i = 1; i <= 1000; i++) {
			
			totalStar = totalStar + PlayerPrefs.GetInt ("StarCollectedInTheScene" + i);
		}


		TotalCoinEarned.text = totalStar + "";


		GoForLockingUnlocking ();

	}

	void GoForLockingUnlocking ()
	{


		// Each pack covers 25 consecutive scenes, with pack n spanning scenes 25(n-1)+1 to 25n.
		// The 75 matches 25 scenes at up to three stars each.
		int firstPackStars = 0;
		for (int i = 1; i <= 25; i++) {

			firstPackStars = firstPackStars + PlayerPrefs.GetInt ("StarCollectedInTheScene" + i);
		}
		text_1_100.text = firstPackStars + "/75";


		// Thresholds rise by 50 and each is checked on its own. For example, a total of 120
		// unlocks the second and third packs, while the fourth keeps its locked label.
		if (totalStar >= 50) {

			Level_101_200.interactable = true;
			int packStars = 0;
			for (int i = 26; i <= 50; i++) {

				packStars = packStars + PlayerPrefs.GetInt ("StarCollectedInTheScene" + i);
			}
			text_101_200.text = packStars + "/75";
		}

		if (totalStar >= 100) {

			Level_201_300.interactable = true;
			int packStars = 0;
			for (int i = 51; i <= 75; i++) {

				packStars = packStars + PlayerPrefs.GetInt ("StarCollectedInTheScene" + i);
			}
			text_201_300.text = packStars + "/75";
		}
		if (totalStar >= 150) {

			Level_301_400.interactable = true;
			int packStars = 0;
			for (int i = 76; i <= 100; i++) {

				packStars = packStars + PlayerPrefs.GetInt ("StarCollectedInTheScene" + i);
			}
			text_301_400.text = packStars + "/75";
		}
		if (totalStar >= 200) {

			Level_401_500.interactable = true;
			int packStars = 0;
			for (int i = 101; i <= 125; i++) {

				packStars = packStars + PlayerPrefs.GetInt ("StarCollectedInTheScene" + i);
			}
			text_401_500.text = packStars + "/75";
		}
		if (totalStar >= 250) {

			Level_501_600.interactable = true;
			int packStars = 0;
			for (int i = 126; i <= 150; i++) {

				packStars = packStars + PlayerPrefs.GetInt ("StarCollectedInTheScene" + i);
			}
			text_501_600.text = packStars + "/75";
		}
		if (totalStar >= 300) {

			Level_601_700.interactable = true;
			int packStars = 0;
			for (int i = 151; i <= 175; i++) {

				packStars = packStars + PlayerPrefs.GetInt ("StarCollectedInTheScene" + i);
			}
			text_601_700.text = packStars + "/75";
		}
		if (totalStar >= 350) {

			Level_701_800.interactable = true;
			int packStars = 0;
			for (int i = 176; i <= 200; i++) {

				packStars = packStars + PlayerPrefs.GetInt ("StarCollectedInTheScene" + i);
			}
			text_701_800.text = packStars + "/75";
		}

	}


	/// <summary>
	/// Forwards to bg_music_off on the static AudioCtrl.instance.
	/// </summary>
	public void Toggle_Music(){
		AudioCtrl.instance.bg_music_off();
	}

}
