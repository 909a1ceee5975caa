using UnityEngine;

public class destroyEffect : MonoBehaviour
{
    void Start()
    {
        // Removes the effect three seconds after its first activation.
        Destroy(gameObject, 3);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
