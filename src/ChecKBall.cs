/*
 * Switches the manager's falling speed by whether balls sit on a fixed horizontal line.
 */
using UnityEngine;

public class ChecKBall : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnTriggerStay2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Ball") {
			ManagerController.Instance.SetSpeedFallingDownDefault ();
		}
	}

	private void Update()
	{
		// Each frame casts a 6.8-unit ray from x = -3.4 to 3.4 at y = 1.5. Any hit gives default
		// speed, otherwise SetSpeedFallingDown.
		RaycastHit2D[] results = Physics2D.RaycastAll (new Vector2 (-3.4f, 1.5f), Vector2.right, 6.8f);
		if (results.Length > 0) {
			ManagerController.Instance.SetSpeedFallingDownDefault ();
		} else {
			ManagerController.Instance.SetSpeedFallingDown ();
		}
	}
}
