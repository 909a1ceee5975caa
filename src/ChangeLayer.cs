/*
 * Applies a serialized sorting order to the MeshRenderer, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ChangeLayer : MonoBehaviour
{
	[SerializeField]
	private int _order;

	private void Start()
	{
		base.GetComponent<MeshRenderer> ().sortingOrder = this._order;
	}
}
