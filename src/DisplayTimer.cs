/*
 * Counts down from maxTime as m:ss text, one step per second while isClockStart is true, then
 * blanks the text and stops once minutes go negative.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayTimer : MonoBehaviour
{
    public bool isClockStart;
    public int min;
    public int sec;
    public double maxTime;

    public int timerKind = 9;

    Text timePad;
    float timer;

    void Start ()
    {
        timePad = this.GetComponent<Text>();
        timer = Time.time;

        // E.g. maxTime 125 gives 2:05; values drop after display, so 0:00 shows before clearing.
        min = (int)(maxTime / 60.0);
        sec = (int)maxTime % 60;
    }

    void Update()
    {
        if (isClockStart)
        {
            if (Time.time - timer >= 1)
            {
                timer = Time.time;
                DisplayTime();
            }
        }
    }

    void DisplayTime()
    {
        if (min < 0)
        {
            isClockStart = false;
            timePad.text = string.Empty;
        }
        else
            timePad.text = min + ":" + sec.ToString("D2");
        sec--;
        if (sec < 0)
        {
            sec = 59;
            min--;
        }
    }
}
