/*
 * Each ink dot snaps the ball onto itself when their whole-number x positions match, then removes
 * itself, so the ball follows a drawn line. A dot is also removed while erasing if the last erase
 * point is at or below it on every axis.
 */
using UnityEngine;

public class FollowPencil : MonoBehaviour
{
    public Transform ball;
    Vector3 newpos;
    public InfiniteRun move;
    int ballx;
    int x;
    int y;
    int z;

    private void Update()
    {
        // Casts truncate toward zero, so 3.1 and 3.9 both give 3.
        ballx = (int)ball.position.x;
        x = (int)transform.position.x;
        y = (int)transform.position.y;
        z = (int)transform.position.z;

        if (ballx == x)//to make the ball follow the pencil ink
        {
            Debug.Log("Hi");
            newpos = ball.position;
            newpos.z = transform.position.z;
            newpos.x = transform.position.x;
            ball.position = newpos;
            Destroy(gameObject);
        }

        if (ButtonFunc.eraser && InfiniteRun.erposx <= x && InfiniteRun.erposy <= y && InfiniteRun.erposz <= z)// to remove the ink
        {
            Destroy(gameObject);
        }
    }
}
