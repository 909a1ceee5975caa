/*
 * Downloads two XML settings documents, caches their values in PlayerPrefs and then attaches the
 * ad and notification components to this GameObject. Awake publishes the instance through the
 * static field. Start downloads again on first launch or once more than three whole days have
 * passed since the stored timestamp, and otherwise goes straight to QuangCao using the values
 * already cached. SubmitAPI always ends by calling QuangCao, even after a failed download, but
 * SubmitMarket runs alongside it and may finish later. Ad network IDs are rewritten only when the
 * downloaded ads_version is higher than the highest version stored so far.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Xml;
public class API : MonoBehaviour {
    /// <summary>
    /// Holds the instance that last ran Awake.
    /// </summary>
    public static API api;
    /// <summary>
    /// Read by SubmitAPI, whose root element must have at least three child elements, read by
    /// position.
    /// </summary>
    private string url="http://api.gameservice.example/service/game/YOUR_APP_KEY";
    /// <summary>
    /// Read by SubmitMarket, whose root element must have at least two child elements, the second
    /// with at least four children.
    /// </summary>
    private string urlMarket="http://api.gameservice.example/service/search/YOUR_SEARCH_KEY";

    /*-------- 
	Tham số api
	admob: {banner,popup}
	chartboost {app_id,signature}
	unity_ads {app_id,token}
	type
		1: Admob
		2: ChartBoot
	---------*/
	private string app_version,app_url;
	/// <summary>
	/// These fields only carry parsed values until SubmitAPI copies them into PlayerPrefs under
	/// matching keys, and other code reads the keys rather than the fields.
	/// </summary>
	private string ads_version, ads_type, ads_name, store;
	private string appName, package;
	private string analytics;
	private string notify_api, notify_token;
	private string popup_time;

	/// <summary>
	/// These are copied to PlayerPrefs only when ads_version increases.
	/// </summary>
	private string chartboost_app_id,chartboost_signature;
	private string admob_banner, admob_popup;
	private string unity_ads_app_id,unity_token;
	private string market_app_version, market_package, market_is_search;
    /*------------------*/
    void Awake()
    {
        // Awake runs before Start, so the static reference is set before any download begins.
        API.api =this;
     
    } // Awake
    void Start()
    {
       // GetString returns an empty string when the key has never been set, which marks a first
       // launch.
       string time=PlayerPrefs.GetString("DateTimeAffer");
        if (time == string.Empty)
        {
            PlayerPrefs.SetString("DateTimeAffer", DateTime.Now.ToString());
            StartCoroutine(SubmitAPI());
            StartCoroutine(SubmitMarket());
        }
        else
        {
            
            // This parses with the current culture, the same culture DateTime.ToString used when
            // the value was written.
            System.DateTime _dateTimeAfter = System.Convert.ToDateTime(time);
            System.DateTime _dateTimeRun = System.DateTime.Now;

            // Days is the whole-day part of the difference, so 3 days 23 hours gives 3 and no
            // refresh, while 4 days gives 4 and a refresh.
            if ((_dateTimeRun - _dateTimeAfter).Days > 3)
            {
                print("cap nhap data");
                // The timestamp is saved before the downloads, so a failed download still waits a
                // full interval, and meanwhile the previously cached values are used.
                PlayerPrefs.SetString("DateTimeAffer", _dateTimeRun.ToString());
                StartCoroutine(SubmitAPI());
                StartCoroutine(SubmitMarket());
            }
            else
            {
                // The refresh branches reach QuangCao through SubmitAPI instead.
                QuangCao();
            }

        }
        
    }
    IEnumerator SubmitMarket()
    {
        
        WWW www = new WWW(urlMarket);
        // Yielding the WWW suspends the coroutine until the request finishes or fails.
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            print("Error downloading: " + www.error);
        }
        else
        {
            XmlDocument _doc = new XmlDocument();
            // With no resolver the parser does not fetch external DTDs or entities.
            _doc.XmlResolver = null;
            _doc.LoadXml(www.text);
            
            // LastChild is taken as the root element, and its children are read by index, so
            // reordering them on the server changes which settings are read.
            XmlNodeList _listNode = _doc.LastChild.ChildNodes;
            XmlNode _dataNode;
            //----Market---
            _dataNode = _listNode[0];
            market_app_version = _dataNode.SelectSingleNode("app_version").InnerText;
            market_package = _dataNode.SelectSingleNode("package").InnerText;
            market_is_search = _dataNode.SelectSingleNode("is_search").InnerText;
            
            _dataNode = _listNode[1];
            
            // The four notes are read by position, not name, and MarketSearchStore later opens one
            // of them as a URL.
            string note1= _dataNode.ChildNodes[0].InnerText;
            string note2 = _dataNode.ChildNodes[1].InnerText;
            string note3 = _dataNode.ChildNodes[2].InnerText;
            string note4 = _dataNode.ChildNodes[3].InnerText;
            
            //-------------
            
            PlayerPrefs.SetString("market_app_version", market_app_version);
            PlayerPrefs.SetString("market_package", market_package);
            PlayerPrefs.SetString("market_is_search", market_is_search);
            PlayerPrefs.SetString("note1", note1);
            PlayerPrefs.SetString("note2", note2);
            PlayerPrefs.SetString("note3", note3);
            PlayerPrefs.SetString("note4", note4);
            print(note2);
        }
    }
    IEnumerator SubmitAPI()
    {
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            print("Error downloading: " + www.error);
        } // ERROR
        else
        {

            XmlDocument _doc = new XmlDocument();
            _doc.XmlResolver = null;
            _doc.LoadXml(www.text);
            // A missing element makes SelectSingleNode return null, and reading InnerText then
            // throws, which ends the coroutine before any PlayerPrefs write and before QuangCao.
            XmlNodeList _listNode = _doc.LastChild.ChildNodes;
            XmlNode _dataNode;
            //----APP---
            _dataNode = _listNode[0];
            app_version = _dataNode.SelectSingleNode("app_version").InnerText;
            app_url = _dataNode.SelectSingleNode("app_url").InnerText;
            ads_version = _dataNode.SelectSingleNode("ads_version").InnerText;
            ads_type = _dataNode.SelectSingleNode("ads_type").InnerText;
            ads_name = _dataNode.SelectSingleNode("ads_name").InnerText;

			_dataNode = _listNode[1];
			store = _dataNode.SelectSingleNode("store").InnerText;
			appName = _dataNode.SelectSingleNode("name").InnerText;
			package = _dataNode.SelectSingleNode("package").InnerText;
			analytics = _dataNode.SelectSingleNode("analytics").InnerText;
            notify_api = _dataNode.SelectSingleNode("notify_api").InnerText;
			notify_token = _dataNode.SelectSingleNode("notify_token").InnerText;
			popup_time = _dataNode.SelectSingleNode("popup_time").InnerText;
			//------------
			_dataNode = _listNode[2];
			XmlNode _dataNoteAdmob = _dataNode.SelectSingleNode("admob");
			XmlNode _dataNoteChartBoost = _dataNode.SelectSingleNode("chartboost");
			XmlNode _dataUnityAds = _dataNode.SelectSingleNode("unity_ads");
			admob_banner = _dataNoteAdmob.SelectSingleNode("banner").InnerText;
			admob_popup = _dataNoteAdmob.SelectSingleNode("popup").InnerText;
			chartboost_app_id = _dataNoteChartBoost.SelectSingleNode("app_id").InnerText;
			chartboost_signature = _dataNoteChartBoost.SelectSingleNode("signature").InnerText;
			unity_ads_app_id = _dataUnityAds.SelectSingleNode("app_id").InnerText;
			unity_token = _dataUnityAds.SelectSingleNode("token").InnerText;

            //PlayerPrefs
            PlayerPrefs.SetString("app_version", app_version);
            PlayerPrefs.SetString("app_url", app_url);
            PlayerPrefs.SetString("ads_version", ads_version);
            PlayerPrefs.SetString("ads_type", ads_type);
            PlayerPrefs.SetString("ads_name", ads_name);
			PlayerPrefs.SetString("store", store);
            PlayerPrefs.SetString("appName", appName);
            PlayerPrefs.SetString("analytics", analytics);
            PlayerPrefs.SetString("package", package);

            PlayerPrefs.SetString("notify_api", notify_api);
			PlayerPrefs.SetString("notify_token", notify_token);
			PlayerPrefs.SetString("popup_time", popup_time);

            //BEGIN: Check data online
                float adsVersion=float.Parse(PlayerPrefs.GetString("ads_version","1"));
                float adsMaxVersion = float.Parse(PlayerPrefs.GetString("ads_MaxVersion","0"));
                // For example, a stored maximum of "1" and a download of "2" give 2 > 1, so the
                // IDs are copied and the maximum becomes "2", and a later download still at "2"
                // leaves them untouched. On first run the maximum defaults to "0".
                if(adsVersion>adsMaxVersion)
                {
                    print("thay doi data");
                    PlayerPrefs.SetString("ads_MaxVersion", PlayerPrefs.GetString("ads_version", "1"));
					PlayerPrefs.SetString("admob_banner", admob_banner);
					PlayerPrefs.SetString("admob_popup", admob_popup);
					PlayerPrefs.SetString("chartboost_app_id", chartboost_app_id);
					PlayerPrefs.SetString("chartboost_signature", chartboost_signature);
					PlayerPrefs.SetString("unity_ads_app_id", unity_ads_app_id);
					PlayerPrefs.SetString("unity_token", unity_token);
                }
            //END: Check data
        } // Error else
        // This sits outside the error branch, so the components are attached even when the
        // download failed, and they then read whatever PlayerPrefs already holds.
        QuangCao();
    }
    /// <summary>
    /// Each call adds another ManagerAds and PubNotification component, and GA does nothing.
    /// </summary>
    public void QuangCao()
    {
        
            Ad_Ads();
            PubNotification();
            GA();
    }
    public void PubNotification()
    {
        gameObject.AddComponent<PubNotification>();
    }
    public void GA()
    {
    }
    public void Ad_Ads()
    {
        gameObject.AddComponent<ManagerAds>();
    }
    public void ShowAdmobFull()
    {
		// An ads_type of "1" selects AdMob, and any other value selects the QcChartBoots path.
		string _type =PlayerPrefs.GetString("ads_type", "1");
			if (_type == "1")
			{
                if (!AdMobAndroid.isInterstitalReady())
                {
                    AdMobAndroid.requestInterstital(PlayerPrefs.GetString("admob_popup"));
                    AdMobAndroid.displayInterstital();
                }
                else
                {
                    AdMobAndroid.displayInterstital();
                }
			}
			else
			{
				
				// QcChartBoots exists on the object named "API" only after ManagerAds.Start has
				// added it for a non-"1" ads_type, and the null check skips showing otherwise.
				GameObject go=GameObject.Find("API");
				if( go.GetComponent<QcChartBoots>()!=null)
				{
					QcChartBoots.Ins.getCacheInterstitial();
					QcChartBoots.Ins.CBshowInterstitial();
				}
				
			}
    }
    public static void MarketLinkStore()
    {
        // This opens the store page for the cached market_package, and only when market_is_search
        // is "1".
        if (PlayerPrefs.GetString("market_is_search") == "1")
        {
                Application.OpenURL("market://details?id="+PlayerPrefs.GetString("market_package"));
        }

    }
    public static void MarketSearchStore()
    {
        if (PlayerPrefs.GetString("market_is_search") == "1")
        {
            
                // The integer overload excludes the maximum, so this yields 0 to 3, for example 2
                // opening note3.
                int _rand = UnityEngine.Random.RandomRange(0, 4);

                string _link = string.Empty;
                switch (_rand)
                {
                    case 0:
                        _link = PlayerPrefs.GetString("note1");
                        break;
                    case 1:
                        _link = PlayerPrefs.GetString("note2");
                        break;
                    case 2:
                        _link = PlayerPrefs.GetString("note3");
                        break;
                    case 3:
                        _link = PlayerPrefs.GetString("note4");
                        break;
                }

                Application.OpenURL(_link);
        }
    }
} // class
