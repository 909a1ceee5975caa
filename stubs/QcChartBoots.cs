// Stand-in for the Chartboost ad component (an ad service, not rebuilt): caches and shows an
// interstitial by printing it.
using UnityEngine;

public class QcChartBoots : MonoBehaviour
{
    public static QcChartBoots Ins;
    public bool cached;

    void Awake()
    {
        Ins = this;
    }

    public void getCacheInterstitial()
    {
        cached = true;
    }

    public void CBshowInterstitial()
    {
        if (!cached) return;
        Debug.Log("ad: chartboost interstitial " + PlayerPrefs.GetString("chartboost_app_id") + " shown");
        cached = false;
    }
}
