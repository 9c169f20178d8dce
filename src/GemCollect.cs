using System.Collections;//for basic functions in C#
using System.Collections.Generic;//for list functions in C#
using UnityEngine;//to import Unity classes
using UnityEngine.UI;

/// <summary>
/// Life pickup. Gems are the lives shown as "Lives" on the profile screen.
/// </summary>
public class GemCollect : MonoBehaviour
{
    int count;
    public Text GemCount;//for counting points
    public GameObject ParticleEffect;
    public AudioSource sound1;
    // Start is called before the first frame update
    void Start()
    {
        count=int.Parse(GemCount.text);
        GemCount.text = count.ToString();
    }

    private void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Ball")){
            sound1.Play();
            PickUp();
        }
    }
    void PickUp(){
        Debug.Log("Gem Picked up");
        Instantiate(ParticleEffect, transform.position, transform.rotation);
        // Lives stop at 10. A gem picked up at the cap still plays its sound and effect and is
        // destroyed.
        if(int.Parse(GemCount.text)<10){
            count=int.Parse(GemCount.text)+1;
            GemCount.text = count.ToString();
        }
        Destroy(gameObject);//Destroy the Gameobject
    }
}
