using System.Collections;//for basic functions in C#
using System.Collections.Generic;//for list functions in C#
using UnityEngine;//to import Unity classes
using UnityEngine.UI;
/// <summary>
/// Shows run time as minutes : seconds, with seconds not padded, so 65.4 s shows "1 : 5".
/// </summary>
public class TimeControl : MonoBehaviour
{

    //for timer
    public Text TimerText;
    public Text HighTime;
    public static float StartTime;
    static float TimerTime;
    static float hightime;
    string minute;
    string second;
    public Transform s1;
    public Transform s2;
    

    // Start is called before the first frame update
    void Start()
    {
        // Static, so SpikeCode reads the same run start.
        StartTime = Time.time;

    }
    // Update is called once per frame
    
    void Update()
    {
        TimerTime = Time.time - StartTime;
        minute = ((int)TimerTime / 60).ToString();
        second = ((int)TimerTime % 60).ToString();
        
        TimerText.text = minute + " : " + second;

        // Time.time is scaled, so frozen periods are not counted. The best time is stored on any
        // frame that exceeds it.
        hightime = PlayerPrefs.GetFloat("HighTime", 0);
        if(hightime < TimerTime){
            hightime = TimerTime;
            PlayerPrefs.SetFloat("HighTime", hightime);
        }
        minute = ((int)hightime/60).ToString() ;
        second = ((int)hightime % 60).ToString() ;
        HighTime.text = "Highest Time : " + minute +" : " + second;
    }

}
