using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level countdown on timerBg. TimerVal is the seconds left, shown in the Text on the same
/// object; at zero the level fails, once.
/// </summary>
public class TimeScript : MonoBehaviour
{
    public float TimerVal;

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
        GetComponent<Text>().text = (secondsLeft / 60).ToString("00") + ":" + (secondsLeft % 60).ToString("00");
    }
}
