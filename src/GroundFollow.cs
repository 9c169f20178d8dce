using UnityEngine;

/// <summary>
/// When the tracked object passes this block, it spawns the next ground block 100 units ahead,
/// once. The new block gets coin rows, obstacle rows and at most one gem.
/// </summary>
public class GroundFollow : MonoBehaviour
{
    public Transform ground;
    public Transform coinp;
    public Transform obstrot;
    public Transform Gemt;
    bool created;
    public GameObject groundobj;
    public GameObject coin;
    public GameObject obstacle;
    public GameObject gemstone;
    Vector3 newPos;
    Vector3 coinPos;
    int width;
    int length;
    int gem;
    int[] a;
    Quaternion newRot;
    bool GemCreated;
    float tmpf;

    void Update()
    {
        // A 1-in-6 roll each frame clears GemCreated. Inside one spawn it allows only one gem.
        gem = Random.Range(0, 6);//gem creation is allowed again only if it is 1
        if (gem==1)
        {
            GemCreated = false;//there can only be 1 gem generated for a ground block
        }
        // created makes the spawn happen only once per block.
        if (transform.position.x <= ground.position.x && !created)//Recreates ground once the tracked object has reached this platform
        {
            newPos = transform.position;
            newPos.x += 100f;
            newRot = transform.rotation;
            Instantiate(groundobj, newPos, newRot);//Generate new ground
            a = new int[6];
            // Random.Range excludes its int maximum, so there are 0 to 6 coin rows. Row i uses
            // lane z = -2.5 + 1.2*i, from -2.5 up to 3.5.
            length = Random.Range(0, 7);
            for (int i = 0; i < length; i++)
            {
                for (int j = 0; j < 6; ++j)
                {
                    a[j] = Random.Range(0, 2);//randomly decide if the coin is generated for each of the lanes
                }
                // Gives 1 to 11 coins per row.
                width = Random.Range(0, 11);
                coinPos = newPos;
                for (int k = 0; k <= width; k++)
                {
                    if (a[i]==1)
                    {
                        newRot = coinp.rotation;
                        coinPos = new Vector3(coinPos.x, 1, -2.5f + i * 1.2f);//alloting position for each lane of coins
                        coinPos.x -= 25f;
                        // The even step runs from 6 to 52. With the 25 taken off, each coin moves
                        // -19 to +27 in x from the previous one.
                        tmpf = 2 * (Random.Range(1, 25) + 2);
                        coinPos.x += tmpf;//Generate a random number and place each coin within the ground
                        Instantiate(coin, coinPos, newRot);

                    }
                }
            }
            // 1 to 6 obstacle rows, each 2 to 8 wide. Each obstacle moves forward 6 to 52 from the
            // last.
            length = Random.Range(1, 7);
            for (int i = 0; i < length; i++)
            {
                for (int j = 0; j < 6; ++j)
                {
                    a[j] = Random.Range(0, 2);//randomly decide if the obstacle is generated for each of the lanes
                    // Only the last of the six rolls counts, so each row has a 1-in-2 gem chance.
                    gem = Random.Range(0, 2);
                }
                width = Random.Range(1, 8);
                coinPos = newPos;
                for (int k = 0; k <= width; k++)
                {
                    if (a[i] == 1)
                    {
                        newRot = obstrot.rotation;
                        coinPos = new Vector3(coinPos.x, 1, -2.5f + i * 1.2f);//alloting position for each lane of obstacles
                        tmpf = 2 * (Random.Range(1, 25) + 2);
                        coinPos.x += tmpf;//Generate a random number and place each obstacle within the ground 
                        Instantiate(obstacle, coinPos, newRot);

                    }
                    if (gem == 1 && !GemCreated)
                    {
                        newRot = Gemt.rotation;
                        coinPos = new Vector3(coinPos.x, 1, -2.5f + i * 1.2f);//alloting position for the gem
                        tmpf = 2 * (Random.Range(1, 25) + 2);
                        // The gem shares coinPos, so its offset carries into the next obstacle in
                        // the row.
                        coinPos.x += tmpf;//Generate a random number and place the gem within the ground 
                        Instantiate(gemstone, coinPos, newRot);
                        GemCreated = true;
                    }
                }
            }
            created = true;
        }
        if (transform.position.x + 55 <= ground.position.x && created)//delete past map
            Destroy(groundobj);

    }
}
