/*
 * Ends a run when the ball hits an Obstacle: it stops the movement script, pauses time, adds the
 * run's coins to Total and updates the coin high score in PlayerPrefs. The result screen then
 * offers either a life-spending continue or, with no lives, a rewarded video that grants lives.
 * Google Mobile Ads interstitial and rewarded ads are requested in Start, and the interstitial is
 * shown on some crashes depending on how many times the scene has loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class Collide : MonoBehaviour
{

    public InfiniteRun move;//to stop the ball
    /// <summary>
    /// Static, so it survives scene reloads; Start increments it once per load, so count%3==1 holds
    /// on loads 1, 4, 7 and so on.
    /// </summary>
    public static int count=0;
    public GameObject Restartscrn;
    public GameObject live;
    public GameObject VidAdShow;
    public Text CoinCount;
    public Text HighCoin;
    public Text Gem;
    public AudioSource sound2;
    int coins=0;
    int addedcoins=0;//coins of this run already in Total, so a crash after a life adds only the new ones
    int highcoin=0;
    int gems=0;
    int total;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    // Start is called before the first frame update
    void Start()
    {
        string appId = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";//Unique id to create ad
        MobileAds.Initialize(appId);
        count++;
        RequestInterstitial();
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestRewardBasedVideo();
        gems=int.Parse(Gem.text);
        Gem.text = gems.ToString();
    }

    private void OnCollisionEnter(Collision collision) {
        if(collision.collider.tag == "Obstacle"){
            sound2.Play();
            Debug.Log(collision.collider.tag);
            move.enabled=false;
            Time.timeScale=0;
            coins=int.Parse(CoinCount.text);
            total = PlayerPrefs.GetInt("Total",0);
            // Example: a crash with 5 coins adds 5; after a continue, a crash at 8 coins adds only
            // 3.
            total+=coins-addedcoins;
            addedcoins=coins;
            PlayerPrefs.SetInt("Total", total);
            highcoin=PlayerPrefs.GetInt("highcoins",0);
            if(coins>highcoin){
                highcoin=coins;
                PlayerPrefs.SetInt("highcoins", highcoin);
            }
            HighCoin.text = "Coin HighScore : "+highcoin.ToString();
            gems = int.Parse(Gem.text);
            if (gems > 0) {
                Restartscrn.SetActive(true);//activate result screen
                live.SetActive(true);
                VidAdShow.SetActive(false);
            } else {
                Restartscrn.SetActive(true);//activate result screen
                live.SetActive(false);
                // A fresh rewarded video is requested so reward has one loaded.
                rewardBasedVideo = RewardBasedVideoAd.Instance;
                RequestRewardBasedVideo();
                VidAdShow.SetActive(true);
            }
            if(count%3==1 && interstitial.IsLoaded()){
                interstitial.Show();
            }
            
        }
    }
    private void OnDestroy() {
        interstitial.Destroy();//releases this load's ad, as each load makes a new one
    }
    private void RequestInterstitial()//creates ad to show after collision
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
    private void RequestRewardBasedVideo()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);
    }
    /// <summary>
    /// Does nothing unless a video has loaded. Lives are set to 2 as soon as the video is shown,
    /// and the video button is swapped for the continue button.
    /// </summary>
    public void reward(){
        if(rewardBasedVideo.IsLoaded()){
            rewardBasedVideo.Show();
            gems = 2;
            Gem.text = gems.ToString();
            VidAdShow.SetActive(false);
            live.SetActive(true);
        }
    }
}
