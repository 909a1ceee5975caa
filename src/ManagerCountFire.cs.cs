using UnityEngine;
using UnityEngine.UI;

public class ManagerCountFire : MonoBehaviour {
	public Text countFire;

	// Update is called once per frame
	void Update () {
		// Skip while the controller is missing, so its count is never read.
		if (ManagerController.Instance!=null)
		{
		countFire.text=ManagerController.Instance.NumberCountFire.ToString();

		}
	}
}
