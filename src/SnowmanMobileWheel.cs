/*
 * Wheel that spins 360° per second around its forward axis, independent of frame rate.
 */
using UnityEngine;

public class SnowmanMobileWheel : Enemy
{
    void Update()
    {
        enemyTransform.Rotate(Vector3.forward * 360 * Time.deltaTime);
    }
}
