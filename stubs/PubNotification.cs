// Stand-in for the push-notification component (a service, not rebuilt): registers by printing
// the notify_api and notify_token kept in PlayerPrefs.
using UnityEngine;

public class PubNotification : MonoBehaviour
{
    void Start()
    {
        Debug.Log("notification: registered with " + PlayerPrefs.GetString("notify_api") + " token " + PlayerPrefs.GetString("notify_token"));
    }
}
