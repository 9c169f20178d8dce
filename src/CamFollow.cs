using UnityEngine;

/// <summary>
/// Follows the player along x only. The camera keeps the y and z that Start gave it.
/// </summary>
public class CamFollow : MonoBehaviour
{
    public Transform player;
    public Vector3 offset;
    public Vector3 t;
    public Vector3 p;
    // Start is called before the first frame update
    void Start()
    {
        transform.position = player.position + offset;
    }

    // Update is called once per frame
    void Update()
    {
        t = transform.position;
        p = player.position;
        t.x = p.x + offset.x;
        transform.position = t;
        player.position = p;
    }
}
