using UnityEngine;

public class QcTime : MonoBehaviour {
	int dem;
	int timeQc;
	// Use this for initialization
	void Start () {
		dem = 0;
		timeQc = int.Parse (PlayerPrefs.GetString ("popup_time", "-1"));
	}
	
	// Update is called once per frame
	void Update () {
		if (timeQc < 0)
		{
		}
		else
		{
			dem = dem + 1;
			// The period is popup_time*50 frames, so 3 gives 150. A negative value disables
			// counting.
			if (dem >= timeQc*50)
			{
				dem = 0;
			}
		}
	}
}
