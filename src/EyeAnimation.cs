/*
 * Blinks by showing eye2 for 0.4 s, first at 3 s and then every 6 s.
 */
using UnityEngine;

public class EyeAnimation : MonoBehaviour
{
	public GameObject eye1;

	public GameObject eye2;

	private void Start()
	{
		InvokeRepeating ("HideEye1", 3f, 6f);
	}

	private void HideEye1()
	{
		eye1.SetActive (false);
		eye2.SetActive (true);
		Invoke ("HideEye2", 0.4f);
	}

	private void HideEye2()
	{
		eye1.SetActive (true);
		eye2.SetActive (false);
	}
}
