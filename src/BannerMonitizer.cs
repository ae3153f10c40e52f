using UnityEngine;

public class BannerMonitizer : MonoBehaviour
{
	public bool ShowBannerInThisStage;
	
	private int RemoveAds;

	
    // Start is called before the first frame update
    void Start()
    {
	    RemoveAds = PlayerPrefs.GetInt("REMOVEADS", 0);


	    // With any nonzero value the banner is left untouched.
	    if (RemoveAds == 0) {
		    // Hiding first cancels a banner or pending delayed show left from the previous stage.
		    AdmobAdsManager.instance.HideBanner();


		    if(ShowBannerInThisStage)
		    {
			    AdmobAdsManager.instance.ShowBanner();
		    }else
		    {
			    AdmobAdsManager.instance.HideBanner();
		    }
	    }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
