/*
 * Drives a rewarded-video button whose cooldown end is stored in PlayerPrefs under PlayerPrefsName
 * as a DateTime string taken from UnbiasedTime. On enable, and whenever the app regains focus, it
 * reads that time and sets the button's CanvasGroup. In normal mode a future time greys the button
 * to half alpha and shows an hh:mm:ss countdown that Update ticks down, while in remove mode a
 * future time hides it fully. OnCompleteVideo stores now plus FreqTime minutes, which restarts the
 * cooldown.
 */
using System;
using TMPro;
using UnityEngine;

public class CC_VideoReward : MonoBehaviour
{
    public static CC_VideoReward Current;
    public string PlayerPrefsName;
    public TextMeshProUGUI CountTimeText;
    [Tooltip("Minutes")]
    public int FreqTime;
    [HideInInspector]
    public int IdVideo;
    public int _defaultFreqTime;
    public int _freeFreqTime;
    public int _paidFreqTime;

    public bool ControlHide;
    public bool RemoveBtn;
    public bool WinPop;

    private TimeSpan steptime;
    private int minutes;
    private int seconds;
    private int hour;
    private float countdowntime;
    private bool flag;

    private void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            if (RemoveBtn)
            {
                InitRemove();
            }
            else
            {
                InitNomal();
            }
        }
    }
    public void OnEnable()
    {
        // Each enable makes this the Current instance, so with several buttons Current is
        // whichever one was enabled last.
        Current = this;
        Init();
        if (RemoveBtn)
        {
            InitRemove();
        }
        else
        {
            InitNomal();
        }
    }
    private void Init()
    {

        // These two keys keep the FreqTime set in the Inspector. Every other key takes a shop free
        // time from CC_Remote: UserId 0 gets the default time, 1 the paid time and 2 the free
        // time, and any other id leaves FreqTime unchanged.
        if (PlayerPrefsName != "reward_liveShop" && PlayerPrefsName != "RewardX2")
        {
            if (game_controller.current.UserId == 0)
            {
                FreqTime = CC_Remote.current.Defautl_ShopFreeTime;
            }
            else if (game_controller.current.UserId == 1)
            {
                FreqTime = CC_Remote.current.Paid_ShopFreeTime;
            }
            else if (game_controller.current.UserId == 2)
            {
                FreqTime = CC_Remote.current.Free_ShopFreeTime;
            }
        }

        // With ControlHide set, a negative remote time turns the button off entirely, though the
        // rest of OnEnable still runs InitRemove or InitNomal afterwards.
        if (ControlHide && FreqTime < 0)
        {
            gameObject.SetActive(false);
        }

    }

    private void Update()
    {
        if (!RemoveBtn)
        {
            if (countdowntime > 0)
            {
                countdowntime -= Time.deltaTime;
                // For example, 3725.4 seconds left gives hour 1, minutes 2 and seconds 5, shown as
                // 01:02:05. The hour wraps at 24.
                minutes = (int)(countdowntime / 60) % 60;
                seconds = (int)(countdowntime) % 60;
                hour = (int)(countdowntime / 3600) % 24;
                CountTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minutes, seconds);
            }
            else
            {
                // flag makes the button re-enable once when the countdown reaches zero rather than
                // on every frame.
                if (!flag)
                {
                    flag = true;
                    CountTimeText.gameObject.SetActive(false);
                    GetComponent<CanvasGroup>().interactable = true;
                    GetComponent<CanvasGroup>().alpha = 1;
                }


            }
        }
    }

    private void InitNomal()
    {

        // A missing key is seeded two days in the past, so a button seen for the first time starts
        // ready.
        if (!PlayerPrefs.HasKey(PlayerPrefsName))
        {
            PlayerPrefs.SetString(PlayerPrefsName, UnbiasedTime.Instance.Now().AddDays(-2).ToString());
        }
        // The result is positive once the stored time has passed. For example, a stored time of
        // now plus 30 minutes gives -1800 seconds, so countdowntime becomes 1800.
        steptime = UnbiasedTime.Instance.Now() - DateTime.Parse(PlayerPrefs.GetString(PlayerPrefsName));
        if (steptime.TotalSeconds > 0)
        {
            CountTimeText.gameObject.SetActive(false);
            GetComponent<CanvasGroup>().interactable = true;
            GetComponent<CanvasGroup>().alpha = 1;
            flag = true;
        }
        else
        {
            CountTimeText.gameObject.SetActive(true);
            GetComponent<CanvasGroup>().interactable = false;
            GetComponent<CanvasGroup>().alpha = 0.5f;
            countdowntime = (float)(-steptime.TotalSeconds);
            flag = false;
        }
    }
    private void InitRemove()
    {
        if (!PlayerPrefs.HasKey(PlayerPrefsName))
        {
            PlayerPrefs.SetString(PlayerPrefsName, UnbiasedTime.Instance.Now().AddDays(-2).ToString());
        }
        // The subtraction is reversed here, so the remaining time is positive while the stored
        // time lies ahead. Update never counts down in remove mode, so the button reappears only
        // on the next enable, focus regain or completed video.
        steptime = DateTime.Parse(PlayerPrefs.GetString(PlayerPrefsName)) - UnbiasedTime.Instance.Now();
        countdowntime = (float)steptime.TotalSeconds;
        if (countdowntime > 0)
        {
            GetComponent<CanvasGroup>().interactable = false;
            GetComponent<CanvasGroup>().alpha = 0;
        }
        else
        {
            GetComponent<CanvasGroup>().interactable = true;
            GetComponent<CanvasGroup>().alpha = 1;
        }
    }
    public void OnCompleteVideo()
    {
        // The win-popup variant just hides itself and stores no cooldown.
        if (WinPop)
        {
            this.gameObject.SetActive(false);
            return;
        }
        // The Init methods read this string back with DateTime.Parse, so both sides rely on the
        // current culture's default date format.
        PlayerPrefs.SetString(PlayerPrefsName, UnbiasedTime.Instance.Now().AddMinutes(FreqTime).ToString());
        if (RemoveBtn)
        {
            InitRemove();
        }
        else
        {
            InitNomal();
        }
    }



    public void Showvideo(int Id)
    {
        CC_Interface.Current.ShowVideoAd(Id);
    }

}
