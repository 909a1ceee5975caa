using UnityEngine;
using UnityEngine.UI;

public class ManagerScore : MonoBehaviour {
	public Text TxtScore,TxtHiScore;

	// Update is called once per frame
	void Update () {
		// Assumes the controller exists. Both texts are rewritten every frame.
		TxtScore.text=ManagerController.Instance.ScoreGame.ToString();
		TxtHiScore.text=ManagerController.Instance.HightScore.ToString();
	}
}
