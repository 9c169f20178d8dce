using System.Collections;//for basic functions in C#
using System.Collections.Generic;//for list functions in C#
using UnityEngine;//to import Unity classes


/// <summary>
/// Ball control. FixedUpdate gives the forward push and tap steering. Update handles drawing and
/// erasing, since Update still runs while timeScale is 0.
/// </summary>
public class InfiniteRun : MonoBehaviour
{
    public Rigidbody rb;
    public GameObject particle;
    public GameObject inkob;
    public Transform ink;
    Quaternion inkrot;
    Vector3 newPosition;
    public static Vector3 erpos;
    public static int erposx;
    public static int erposz;
    public static int erposy;
    bool tap;//a tap on a frame with no physics step waits for the next step
    bool stepped;

    private void Start() {
        rb = GetComponent<Rigidbody>();
    }
    // Update is called once per frame
    void FixedUpdate()
    {
        // Force is added every physics step rather than set, so forward speed builds during the
        // run.
        Vector3 force = new Vector3(8, 0, 0);//move the ball forward
        rb.AddForce(force);

        // Taps steer only when no drawing mode is on.
        if (!ButtonFunc.pencil && !ButtonFunc.eraser) {//It will allow the ball to move in all directions
            if (Input.GetMouseButtonDown(0) || tap)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    newPosition = hit.point;
                    if (hit.collider.tag == "Ball")//ball jumps when you click it
                    {
                        // Replaces the whole velocity, so forward speed also drops to zero on a
                        // jump.
                        rb.velocity = 8 * Vector3.up;
                    }
                    else if (transform.position.z > newPosition.z)//Updates the ball position to move right
                    {
                        // x is zeroed so the sideways 2-unit impulse adds no forward push.
                        force.z = -2f;
                        force.x = 0;
                        rb.AddForce(force, ForceMode.Impulse);
                    }
                    else if (transform.position.z < newPosition.z)//Updates the ball position to move left
                    {
                        force.z = 2f;
                        force.x = 0;
                        rb.AddForce(force, ForceMode.Impulse);
                    }
                }
            }
        }
        tap = false;
        stepped = true;
    }

    private void Update() {
        if(Input.GetMouseButtonDown(0) && !stepped && Time.timeScale > 0) tap = true;
        stepped = false;
        if(ButtonFunc.pencil)//Allow ink to be drawn on interface
        {
            if(Input.GetMouseButton(0))
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    newPosition = hit.point;
                    newPosition.y = 0.5f;
                    inkrot = ink.rotation;
                    // One dot per frame while the button is held. Dots are placed only inside
                    // these z bounds, at a fixed y of 0.5.
                    if(newPosition.z<4.6 && newPosition.z>-3.6)//Borders of ground
                    {
                        Instantiate(inkob, newPosition, inkrot);
                    }
                }
            }
        }
        else if(ButtonFunc.eraser)
        {
            // Held at 0 on every frame in eraser mode. ButtonFunc.Eraser restores it.
            Time.timeScale=0;//to halt ball
            if(Input.GetMouseButton(0))
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    erpos = hit.point;
                    erpos.y = 0.5f;
                    // Cast to int for FollowPencil, truncating toward zero, so -0.7 becomes 0.
                    // erposy is always 0.
                    erposx = (int)erpos.x;
                    erposy = (int)erpos.y;
                    erposz = (int)erpos.z;
                }
            }
        }
    }
}
