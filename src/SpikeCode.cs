/*
 * Each spike object slides its two spikes 0.5 along z in opposite directions on odd whole seconds
 * since TimeControl.StartTime and moves them back on even seconds. Out records the current state,
 * so each move happens once per change of second.
 */
using UnityEngine;

public class SpikeCode : MonoBehaviour
{
    int secnum;
    public Transform s1;
    public Transform s2;
    Vector3 s1t;
    Vector3 s2t;
    bool Out = true;
    static float TimerTime;
    void Update()
    {
        TimerTime = Time.time - TimeControl.StartTime;
        // The % 60 keeps the parity, so 61 seconds still counts as odd.
        secnum = (int)TimerTime % 60;
        if (secnum % 2 != 0)
        {
            if (Out)
            {
                s1t = s1.position;
                s1t.z -= 0.5f;
                s1.position = s1t;
                s2t = s2.position;
                s2t.z += 0.5f;
                s2.position = s2t;
                Out = false;
            }
        }
        else
        {
            if (!Out)
            {
                s1t = s1.position;
                s1t.z += 0.5f;
                s1.position = s1t;
                s2t = s2.position;
                s2t.z -= 0.5f;
                s2.position = s2t;
                Out = true;
            }
        }
    }
}
