// Stand-in for the phone's vibrator (not the device): it logs each vibration.
using UnityEngine;

public static class Vibration
{
    public static void Vibrate(long milliseconds)
    {
        Debug.Log("Vibration: " + milliseconds + " ms");
    }
}
