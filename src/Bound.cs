/*
 * Each physics step, if this object's z passes 4.6 or -3.6, Ball moves one unit back inward at
 * height 1.
 */
using UnityEngine;

public class Bound : MonoBehaviour
{
    public Transform Ball;
    Vector3 tmp;

    void FixedUpdate()
    {
        tmp = transform.position;

        if (tmp.z >= 4.6f)
        {
            Debug.Log("right");
            // The test reads this object's z, but Ball's position is what changes.
            tmp = Ball.position;
            tmp.z -= 1;
            tmp.y = 1;
            Ball.position = tmp;
            return;
        }
        else if (tmp.z <= -3.6f)
        {
            Debug.Log("left");
            tmp = Ball.position;
            tmp.z += 1;
            tmp.y = 1;
            Ball.position = tmp;
            return;
        }
    }
}
