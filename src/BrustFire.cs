/*
 * Destroys its own GameObject when DeleteBall is called, likely from an animation event.
 */
using System;
using UnityEngine;

public class BrustFire : MonoBehaviour
{
	public void DeleteBall()
	{
		UnityEngine.Object.Destroy (base.gameObject);
	}
}
