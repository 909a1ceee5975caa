/*
 * A mouse press on this object's collider calls SwapsBall on ManagerController's shared instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SwapBall : MonoBehaviour
{
    void OnMouseDown()
    {
        ManagerController.Instance.SwapsBall();
    }
}
