/*
 * Schedules a reminder notification each time the app is paused. On start it reads the game title
 * from PlayerPrefs and cancels pending notifications. On pause it picks one of six messages at
 * random and schedules it one day ahead with the app icon, a bell and a blue colour. Resuming from
 * pause runs the empty else branch and changes nothing.
 */
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

public class MyLocalNotifications : MonoBehaviour
{
    private string gameTitle = "Game Title";

    private void Start()
    {
        // GameDataUniversalPlugin.Awake writes GameTitle, and Unity runs the Awake of each object
        // loaded with the scene before any Start, so the title set there is read here.
        gameTitle = PlayerPrefs.GetString(SharedPref.GameTitle);

        // Clears notifications scheduled in an earlier session, so a reminder left from the last
        // pause does not stay pending after a fresh launch.
        NotificationManager.CancelAll();
    }

    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            String text = GetTextForLocalNotification();

            NotificationManager.SendWithAppIcon(TimeSpan.FromDays(1), gameTitle, text, new Color(0, 0.6f, 1), NotificationIcon.Bell);
        }
        else
        {
        }
    }

    private string GetTextForLocalNotification()
    {
        string text;
        string t1 = "Wow! What a Game..Outlasted to kill your enemy! Be Brave...";
        string t2 = "Hey! Are you a Pro Shooter? Come on to show off your skills...";
        string t3 = "Don't miss a Minute! Play next level to become a Gun Masters...";
        string t4 = "Looks like you were unable to shoot before. Let's Retry now...";
        string t5 = " Get a Reward to tap and Shoot! Hurry up...";
        string t6 = "Hey Gun Master! Are You Ready To Face Me In Next Round?";
        // The int overload of Range excludes its upper bound, so randNumber is 1 to 6 and each
        // value picks one message; these values never reach the default branch.
        int randNumber = UnityEngine.Random.Range(1, 7);

        switch (randNumber)
        {
            case 1:

                text = t1;
                break;
            case 2:

                text = t2;
                break;

            case 3:

                text = t3;
                break;

            case 4:

                text = t4;
                break;
            case 5:

                text = t5;
                break;
            case 6:

                text = t6;
                break;
            default:

                text = t1;
                break;
        }

        return text;
    }
}
