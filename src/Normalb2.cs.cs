/*
 * Passes its own game object to Recycle when DeleteNormal is called.
 */
using UnityEngine;

public class Normalb2 : MonoBehaviour {

	public void DeleteNormal()
	{
		
		gameObject.Recycle();
	}
}
