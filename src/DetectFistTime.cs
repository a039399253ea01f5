/*
 * Resets a daily ad-click counter. On Awake it compares today's day of the year with the one saved
 * under lastday, and when they differ it sets NumclickAd to 0 and saves the new day.
 */
using System;
using UnityEngine;

public class DetectFistTime : MonoBehaviour
{
    private void Awake()
    {
        ResetNewDay();
    }

    private void ResetNewDay()
    {
        DateTime today = System.DateTime.Now;
        // A missing lastday reads as 0, which never matches a day of the year, so the first run
        // always resets. Only the day of the year is kept, so the same date in another year counts
        // as the same day.
        if (today.DayOfYear != PlayerPrefs.GetInt("lastday"))
        {
            PlayerPrefs.SetInt("NumclickAd", 0);
            PlayerPrefs.SetInt("lastday", today.DayOfYear);
        }
    }

    private void detectFistStart()
    {
    }

    /// <summary>
    /// Returns true on the first call for key str on a new day and stamps that day, and false on
    /// later calls the same day; a stored 0 counts as never seen.
    /// </summary>
    private bool detectFistStarttoday(string str)
    {
        if (PlayerPrefs.GetInt(str) != 0)
        {
            DateTime today = System.DateTime.Now;
            if (today.DayOfYear != PlayerPrefs.GetInt(str))
            {
                PlayerPrefs.SetInt(str, today.DayOfYear);
                return true;
            }
            else
            {
                return false;
            }
        }
        DateTime Fisttoday = System.DateTime.Now;
        PlayerPrefs.SetInt(str, Fisttoday.DayOfYear);
        return true;
    }
}
