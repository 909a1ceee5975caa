// Stand-in for the Google Analytics component (a service, not rebuilt): prints each logged screen.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Debug.Log("GA: screen " + title);
    }
}
