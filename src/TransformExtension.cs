using UnityEngine;

public static class TransformExtension
{
    /// <summary>
    /// Angle in degrees from the transform's position to target, -180..180, 0 pointing right.
    /// </summary>
    public static float CallAngle(this Transform transform, Vector3 target)
    {
        return Mathf.Atan2(target.y - transform.position.y, target.x - transform.position.x) * Mathf.Rad2Deg;
    }
}
