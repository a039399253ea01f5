/*
 * Keeps one persistent timer object across scenes, adding frame time to countTime and saving it to
 * PlayerPrefs every frame. minute is the minute within the hour; for example, 3725 s gives 62
 * minutes, so minute is 2.
 */
using UnityEngine;

public class TimerManager : MonoBehaviour
{
    public static TimerManager instance;
    public float countTime;
    public int minute;
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        countTime = PlayerPrefs.GetFloat("timeCountMission");
    }
    private void Update()
    {
        countTime += Time.deltaTime;
        minute = (int)(countTime / 60) % 60;
        PlayerPrefs.SetFloat("timeCountMission", countTime);
    }
}
