/*
 * Picks one background sprite at random from LsBg when the object starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Bg : MonoBehaviour
{
	public List<Sprite> LsBg;

	private void Start()
	{
		// The int overload of Random.Range excludes the maximum, so every index is valid; an empty
		// list would throw.
		base.GetComponent<UnityEngine.UI.Image> ().sprite = LsBg [UnityEngine.Random.Range(0, LsBg.Count)];
	}
}
