using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin pickup. The run's coin count lives only in the shared CoinCount text, which Collide reads
/// at a crash.
/// </summary>
public class CoinCollect : MonoBehaviour
{
    int count;
    public Text CoinCount;//for counting points
    public GameObject ParticleEffect;
    public AudioSource sound1;
    // Start is called before the first frame update
    void Start()
    {
        count=int.Parse(CoinCount.text);
        CoinCount.text = count.ToString();
    }

    private void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Ball")){
            sound1.Play();
            PickUp();
        }
    }
    void PickUp(){
        Debug.Log("Coin Picked up");
        Instantiate(ParticleEffect, transform.position, transform.rotation);//Generate Particle effects upon coin collecting
        // Reads the text, not count, because every coin keeps its own count while all of them
        // share one label.
        count=int.Parse(CoinCount.text)+1;
        CoinCount.text = count.ToString();
        Destroy(gameObject);//Destroy the Gameobject
    }
}
