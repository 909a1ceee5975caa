/*
 * Returns the effect object to the pool one second after each time it is enabled.
 */
using UnityEngine;

public class DestroysEffect : MonoBehaviour
{
	private void OnEnable()
	{
		Invoke ("Hide", 1f);
	}

	private void Hide()
	{
		base.gameObject.Recycle ();
	}
}
