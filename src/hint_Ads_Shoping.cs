using UnityEngine;

/// <summary>
/// Holds the level's hint, shown once a rewarded video has been watched.
/// </summary>
public class hint_Ads_Shoping : MonoBehaviour
{

	public static hint_Ads_Shoping instance;

	public GameObject hint;

	void Start ()
	{
		if (instance == null) {

			instance = this;
		}
	}

	public void ShowHintWhenVideoAdIsComplete ()
	{
		hint.SetActive (true);
	}
}
