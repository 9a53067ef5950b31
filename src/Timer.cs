/*
 * Counts elapsed play time while timerFlag is set and shows it as hh:mm:ss in a child Text;
 * GameOver stops the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public int hour;
    public int minute;
    public float seconds;
    public bool timerFlag;
    float oldSeconds;
    Text timerText;

    void Start()
    {
        timerFlag = true;
        oldSeconds = 0;
        timerText = GetComponentInChildren<Text>();
    }

    void Update()
    {
        if (timerFlag)
        {
            seconds += Time.deltaTime;
            // Carries a whole minute and keeps the remainder; for example, 60.02 s becomes one
            // more minute and 0.02 s.
            if (seconds >= 60f)
            {
                minute++;
                seconds = seconds - 60f;
            }
            if (minute >= 60)
            {
                hour++;
                minute = minute - 60;
            }

            // The text is rebuilt only when the whole-second part changes, such as from 4.98 to
            // 5.01, not on every frame.
            if((int)seconds != (int)oldSeconds)
            {
                timerText.text = hour.ToString("00") + ":" + minute.ToString("00") + ":" + ((int)seconds).ToString("00");
            }
            oldSeconds = seconds;
        }
       
    }
    void GameOver()
    {
        timerFlag = false;
    }
}
