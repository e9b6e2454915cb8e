using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level countdown on timerBg. TimerVal is the seconds left; at zero the level fails, once.
/// </summary>
public class TimeScript : MonoBehaviour
{
    public float TimerVal;
    public Text timerText;

    void Update()
    {
        if (TimerVal <= 0)
            return;

        TimerVal -= Time.deltaTime;
        if (TimerVal <= 0)
        {
            TimerVal = 0;
            Gameplay_Script_Handler.gsh.level_fail_dailoug();
        }
        int secondsLeft = (int)System.Math.Ceiling(TimerVal);
        timerText.text = (secondsLeft / 60).ToString("00") + ":" + (secondsLeft % 60).ToString("00");
    }
}
