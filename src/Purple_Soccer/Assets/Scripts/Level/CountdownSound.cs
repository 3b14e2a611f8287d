/*
 * Plays beeps in the clock's last minute. A beep check fires when the seconds drop below
 * nextBeepTime, which then falls by one. Seconds above finalBeepTime give a normal beep, and lower
 * seconds schedule a final beep.
 */
using UnityEngine;

public class CountdownSound : MonoBehaviour
{
    [SerializeField]
    private float normalBeepTime;
    [SerializeField]
    private float finalBeepTime;
    [SerializeField]
    private AudioClip normalBeep;
    [SerializeField]
    private AudioClip finalSecondsBeep;

    private float nextBeepTime;

    void Start()
    {
        nextBeepTime = LevelInformation.instance.GetGametimeSeconds();
    }
    void Update()
    {
        int currentTime = LevelInformation.instance.GetGametimeSeconds();

        if (currentTime < nextBeepTime && LevelInformation.instance.GetGametimeMinutes() == 0) {
            if (normalBeepTime == 0) {
                Audio.PlaySound(finalSecondsBeep);
            } else if (currentTime <= normalBeepTime) {
                if (currentTime > finalBeepTime) {
                    Audio.PlaySound(normalBeep);
                }
                else {
                    Invoke("PlayFinalBeep", .25f);
                }
            }
            nextBeepTime--;
        }
    }

    public void Reset(float gameTime) {
        // Keeps only the seconds part, minus one. For example, a gameTime of 90.4 rounds to 90, 90
        // % 60 is 30, and the first check fires below 29.
        nextBeepTime = Mathf.RoundToInt(gameTime) % 60 - 1;
    }

    void PlayFinalBeep() {
        if (LevelInformation.instance.GetGametimeMinutes() == 0 && LevelInformation.instance.GetGametimeSeconds() == 0) {
            Audio.PlaySound(finalSecondsBeep);
        }
    }
}
