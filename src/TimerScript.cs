/*
 * Shows the time left until endTime as hours, minutes and seconds, refreshed every frame and at
 * once by SetupTimer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour
{
    private DateTime endTime;

    public void SetupTimer(DateTime time)
    {
        endTime = time;
        Update();
    }

    void Update()
    {
        // Rounds up to whole seconds and stops at zero, and hours are not capped: 90061.2 s left
        // becomes 90062 s and shows as 25:01:02.
        TimeSpan left = TimeSpan.FromSeconds(Math.Max(0, Math.Ceiling((endTime - DateTime.Now).TotalSeconds)));
        GetComponent<Text>().text = string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
    }
}
