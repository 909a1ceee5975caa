/*
 * Sends SceanName as a screen view through GoogleAnalyticsV4 when the object starts.
 */
using UnityEngine;

public class GA : MonoBehaviour
{
    public GoogleAnalyticsV4 GoogleAna;

    public string SceanName;

    public GA()
    {
    }

    private void Start()
    {
        this.GoogleAna.LogScreen(this.SceanName);
    }

    private void Update()
    {
    }
}
