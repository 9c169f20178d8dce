using UnityEngine;

public class CoinDestroy : MonoBehaviour
{
    public Transform ball;
    // Update is called once per frame
    void Update()//To remove coins which are going off screen
    {
        // Removes coins that are 50 or more units behind the ball along x.
        if(ball.position.x - transform.position.x >= 50 ){
            Destroy(gameObject);
            
        }
    }
}
