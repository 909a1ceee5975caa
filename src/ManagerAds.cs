/*
 * Sets up advertising according to the cached ads_type once API.QuangCao attaches this component.
 * Start either creates an AdMob banner or adds QcChartBoots to the object named "API", and the
 * static methods show interstitials through whichever network was chosen.
 */
using UnityEngine;

public class ManagerAds : MonoBehaviour {
    public static ManagerAds managerAds;
	/// <summary>
	/// Fallback banner ID used when admob_banner was never cached, because that key is written only
	/// on an ads_version increase.
	/// </summary>
	private string BannerDefault = "YOUR_ADMOB_BANNER_ID";
	void Awake()
	{
		ManagerAds.managerAds=this;
	}
    void Start()
    {
		string _type = PlayerPrefs.GetString("ads_type", "1");
		if (_type == "1")
		{
			AdMobAndroid.createBanner(PlayerPrefs.GetString("admob_banner",BannerDefault), AdMobAndroidAd.SmartBanner, AdMobAdPlacement.BottomCenter);
		}
		else
		{
			GameObject go=GameObject.Find("API");	
			go.AddComponent<QcChartBoots>();
		}
    }
    public static void ShowAdmobFull()
	{
		string _type = PlayerPrefs.GetString("ads_type", "1");
			if (_type == "1")
			{
                if (!AdMobAndroid.isInterstitalReady())
                {
                    // When nothing is loaded this only requests an interstitial, so the current
                    // call shows no ad.
                    AdMobAndroid.requestInterstital(PlayerPrefs.GetString("admob_popup", "YOUR_ADMOB_INTERSTITIAL_ID"));
                }
				else
                {
                    
				    AdMobAndroid.displayInterstital();
                    // Requesting right after displaying preloads the next interstitial for the
                    // following call.
                    AdMobAndroid.requestInterstital(PlayerPrefs.GetString("admob_popup", "YOUR_ADMOB_INTERSTITIAL_ID"));
                }
			}
			else
			{
				
				GameObject go=GameObject.Find("API");
				if( go.GetComponent<QcChartBoots>()!=null)
				{
				
					QcChartBoots.Ins.getCacheInterstitial();
                    QcChartBoots.Ins.CBshowInterstitial();
				}
				
			}
	}
	/// <summary>
	/// This goes to QcChartBoots whatever the ads_type, and does nothing if that component was
	/// never added.
	/// </summary>
	public static void ShowQcChartBoots()
	{	
		
				GameObject go=GameObject.Find("API");
				if( go.GetComponent<QcChartBoots>()!=null)
				{
				
					QcChartBoots.Ins.getCacheInterstitial();
                    QcChartBoots.Ins.CBshowInterstitial();
				}
				
	}
    
}
