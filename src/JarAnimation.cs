/*
 * Hide deactivates this GameObject so it can be switched on later.
 */
using UnityEngine;

public class JarAnimation : MonoBehaviour
{

    public void Hide()
    {
        gameObject.SetActive(false);
    }

}
