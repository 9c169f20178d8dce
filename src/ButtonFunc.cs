/*
 * Runs the menu and in-game buttons by switching which screen panel is active, pausing or resuming
 * play through Time.timeScale and keeping choices in PlayerPrefs (ball and wall skin index, sound,
 * name, lives, first launch). Start restores the saved skins and sound state, and OK restores the
 * saved skins again after browsing. The static pencil and eraser flags are read every frame by
 * InfiniteRun and FollowPencil to switch between steering, drawing ink and erasing ink. The lives
 * count is kept in the Gem text, which liveprovider and RestartButton parse, so that text must
 * always hold a plain integer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Sprites;
using UnityEngine.Audio;

public class ButtonFunc : MonoBehaviour
{
    public GameObject RestartScreen;//Reference to restart screen
    public GameObject StartScreen;//Reference to Start screen
    public GameObject TransformScreen;//Reference to Transform screen
    public GameObject PlayScreen;
    public GameObject SettingsScreen;
    public GameObject Userscrn;
    public GameObject UserText;
    public GameObject InputFld;
    public GameObject namebutton;
    public GameObject cross;
    public GameObject TutorialScrn;
    public GameObject tback;
    public GameObject tenter;
    public GameObject purchscrn;
    /// <summary>
    /// At most one of pencil and eraser is true at a time, because each toggle turns its flag on
    /// only while the other is off.
    /// </summary>
    public static bool pencil = false;
    public static bool eraser;
    /// <summary>
    /// ball and skin choose what nxt cycles: nxt checks only ball, so every other case cycles the
    /// wall skin.
    /// </summary>
    public static bool ball;
    public static bool skin;
    /// <summary>
    /// Current indices into bmat and wmat; while browsing they can point at a locked skin until OK
    /// reloads the saved ones.
    /// </summary>
    int i=0;
    int si=0;
    public Renderer Ball;//Reference to ball
    public Renderer Wall;//Reference to Wall
    public Renderer L;
    public Renderer R;
    /// <summary>
    /// n and wn are the moduli nxt cycles with, so they must not exceed the array lengths, and a
    /// zero throws DivideByZeroException.
    /// </summary>
    public int n = 1;//number of ball materials available
    public int wn = 1;//number of wall materials available
    public Material[] bmat;//materials for ball
    public Material[] wmat;//skin for wall
    public AudioSource sound1;
    public AudioSource sound2;
    public GameObject denied;
    public GameObject deniedw;
    string username;
    int total=0;
    public Text user;
    public Text coincnt;
    public Text gemtxt;
    public InputField nameinput;
    public Transform sphere;
    public InfiniteRun move;
    public Text Gem;
    int gems = 0;
    int currgem = 0;
    Vector3 tmp;
    public Text t1;
    public Text t2;
    int firsttime;
    // Start is called before the first frame update
    void Start()
    {
        // Static fields keep their values across scene reloads, so the tool flags are cleared on
        // each load.
        pencil = false;
        eraser = false;
        // Play stays paused on the menus; play and TutEnter set the scale back to 1.
        if(!PlayScreen.activeInHierarchy){
            Time.timeScale=0;
        }

        // Saved indices default to 0 and are used directly as array indices.
        i = PlayerPrefs.GetInt("IndexBall", 0);
        si = PlayerPrefs.GetInt("IndexWall", 0);
        Ball.material=bmat[i];
        Wall.material=wmat[si];
        L.material=wmat[si];
        R.material=wmat[si];
        // Only 1 and 0 are handled; any other stored value leaves both sources as set in the
        // scene.
        if(PlayerPrefs.GetInt("SoundSetting", 0)==1)//If sound should be disabled
            {
                sound1.mute=true;
                sound2.mute=true;
                cross.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("SoundSetting", 0)==0) //if sound should be enabled
            {
                sound1.mute=false;
                sound2.mute=false;
                cross.SetActive(false);
            }
    }
    public void RestartButton(){
        // The stored value is overwritten by the on-screen count, so Gems ends up equal to the Gem
        // text; int.Parse throws if that text is not a number.
        currgem = PlayerPrefs.GetInt("Gems", 0);
        gems = int.Parse(Gem.text);
        currgem = gems;
        PlayerPrefs.SetInt("Gems", currgem);
        RestartScreen.SetActive(false);//deactivate current screen
        Time.timeScale=1;
        // Reloading the active scene rebuilds every scene object, while statics such as
        // Collide.count keep counting.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);//Load the scene based on the index
    }
    public void Pencil(){
        if(pencil){
            pencil=false;
        }
        else{
            if(!eraser){
                pencil = true;}
        }
    }
    public void Eraser(){
        if(eraser){
            eraser=false;
            // InfiniteRun sets the time scale to 0 each frame while eraser is on, so leaving
            // eraser mode must resume time.
            Time.timeScale=1;
        }
        else{
            if(!pencil){
                eraser=true;}
        }
    }
    public void BallCustom(){//activate BallChangeScreen
        StartScreen.SetActive(false);//deactivate current screen
        TransformScreen.SetActive(true);
        ball=true;
    }
    public void WallCustom(){
        StartScreen.SetActive(false);//deactivate current screen
        TransformScreen.SetActive(true);
        skin=true;
    }
    /// <summary>
    /// Indices 0 and 1 are free; index i needs (i-1)*170 total coins. With n = 4 and i at 1, nxt
    /// gives i = 2, which needs 170: if Total is 100 the skin is only previewed, t2 reads "Unlock
    /// at 170 Coins" and IndexBall is not saved. Two more presses wrap i to 0, which is saved and
    /// hides denied.
    /// </summary>
    public void nxt(){//for changing ball material in the Transform menu
        if(ball)
        {
            i=(i+1)%n;
            if(i>1){
                if(PlayerPrefs.GetInt("Total",0)>=(i-1)*170){
                    Ball.material=bmat[i];//change the color of ball
                    PlayerPrefs.SetInt("IndexBall", i);
                }
                else{
                    Ball.material=bmat[i];//change the color of ball
                    t2.text="Unlock at " + ((i-1)*170).ToString() + " Coins";
                    denied.SetActive(true);}
            }else{
                    Ball.material=bmat[i];//change the color of ball
                    PlayerPrefs.SetInt("IndexBall", i);
                    denied.SetActive(false);}
        }
        else{
            // Same rule for walls, applied to Wall, L and R, with t1 and deniedw.
            si=(si+1)%wn;
            if(si>1){
                if(PlayerPrefs.GetInt("Total",0)>=(si-1)*170){
                    Wall.material=wmat[si];//change the color of background
                    L.material=wmat[si];
                    R.material=wmat[si];
                    PlayerPrefs.SetInt("IndexWall", si);
                }
                else{
                    Wall.material=wmat[si];//change the color of background
                    L.material=wmat[si];
                    R.material=wmat[si];
                    t1.text="Unlock at " + ((si-1)*170).ToString() + " Coins";
                    deniedw.SetActive(true);}
            }else{
                    Wall.material=wmat[si];//change the color of background
                    L.material=wmat[si];
                    R.material=wmat[si];
                    PlayerPrefs.SetInt("IndexWall", si);
                    deniedw.SetActive(false);}
        }
    }
    public void OK(){//for setting the transform
        TransformScreen.SetActive(false);//deactivate Transform screen
        StartScreen.SetActive(true);//activate current screen
        ball=false;
        skin=false;
        denied.SetActive(false);
        deniedw.SetActive(false);
        // Reverting to the saved indices drops any locked skin that was only previewed.
        i = PlayerPrefs.GetInt("IndexBall", 0);
        si = PlayerPrefs.GetInt("IndexWall", 0);
        Ball.material=bmat[i];
        Wall.material=wmat[si];
        L.material=wmat[si];
        R.material=wmat[si];
    }
    public void play(){
        // FirstTime defaults to 1 and is set to 2 before the check, so the tutorial opens only on
        // the first press; play stays paused until TutEnter.
        firsttime = PlayerPrefs.GetInt("FirstTime", 1);
        PlayerPrefs.SetInt("FirstTime", 2);
        StartScreen.SetActive(false);//deactivate start screen
        if(firsttime==1){
            TutorialScrn.SetActive(true);
            tenter.SetActive(true);
        }
        else{
            Time.timeScale = 1;//to player for playing
            PlayScreen.SetActive(true);
            // Lives are loaded from the saved Gems into the text that Collide and liveprovider
            // parse.
            Gem.text = PlayerPrefs.GetInt("Gems",0).ToString();
        }
    }
    public void Settings(){
        StartScreen.SetActive(false);
        SettingsScreen.SetActive(true);

    }
    public void Back()
    {
        SettingsScreen.SetActive(false);
        StartScreen.SetActive(true);
    }
    /// <summary>
    /// Each source is flipped on its own state, and SoundSetting keeps the value written for
    /// sound2; the cross follows sound1.
    /// </summary>
    public void SoundSwitch()
    {
        if (sound1.mute) //if sound should be enabled
        {
            sound1.mute=false;
            PlayerPrefs.SetInt("SoundSetting", 0);
            cross.SetActive(false);
        }
        else //if sound should be disabled
        {
            sound1.mute=true;
            PlayerPrefs.SetInt("SoundSetting", 1);
            cross.SetActive(true);
        }

        if (sound2.mute) //if sound should be enabled
        {
            sound2.mute=false;
            PlayerPrefs.SetInt("SoundSetting", 0);
        }
        else //if sound should be disabled
        {
            sound2.mute=true;
            PlayerPrefs.SetInt("SoundSetting", 1);
        }
    }
    public void UserProfile(){
        // "Anonymous" is shown until a name is saved; the lives shown come from the Gems key.
        username = PlayerPrefs.GetString("Name","Anonymous");
        total = PlayerPrefs.GetInt("Total",0);
        gems =  PlayerPrefs.GetInt("Gems",0);
        user.text = "User: " + username;
        coincnt.text = "Coins: " + total.ToString();
        gemtxt.text = "Lives: " + gems.ToString();
        Userscrn.SetActive(true);
        StartScreen.SetActive(false);
        UserText.SetActive(true);
        InputFld.SetActive(false);
        namebutton.SetActive(false);
    }
    public void UserExit(){
        Userscrn.SetActive(false);
        StartScreen.SetActive(true);
    }
    public void changename(){
        UserText.SetActive(false);
        InputFld.SetActive(true);
        namebutton.SetActive(true);
    }
    public void savename(){
        user.text = "User: " + nameinput.text;
        // The text is saved as typed, including an empty string.
        PlayerPrefs.SetString("Name", nameinput.text);
        InputFld.SetActive(false);
        UserText.SetActive(true);
        namebutton.SetActive(false);
    }
    /// <summary>
    /// Continues a run by spending one life: the ball is moved 10 units along x, the movement
    /// script is re-enabled and time resumes. Example: Gem "3" becomes "2". The new count is not
    /// saved here; RestartButton saves the displayed count.
    /// </summary>
    public void liveprovider()
    {
        tmp = sphere.position;
        tmp.x = tmp.x + 10;
        sphere.position = tmp;
        move.enabled = true;
        Time.timeScale = 1;
        gems = int.Parse(Gem.text);
        gems = gems - 1;
        Gem.text = gems.ToString();
        RestartScreen.SetActive(false);
    }
    public void Tutorial()
    {
        TutorialScrn.SetActive(true);
        StartScreen.SetActive(false);
        tback.SetActive(true);
    }
    public void TutBack()
    {
        TutorialScrn.SetActive(false);
        StartScreen.SetActive(true);
        tback.SetActive(false);
    }
    public void TutEnter()
    {
        TutorialScrn.SetActive(false);
        Time.timeScale = 1;
        PlayScreen.SetActive(true);
        Gem.text = PlayerPrefs.GetInt("Gems", 0).ToString();
        // tenter is hidden so later tutorial visits from the menu show only tback.
        tenter.SetActive(false);
    }
    public void PurchaseEnter()
    {
        purchscrn.SetActive(true);
        StartScreen.SetActive(false);
    }
    public void PurchaseExit()
    {
        purchscrn.SetActive(false);
        StartScreen.SetActive(true);
    }
}
