/*
 * Holds remotely tunable numbers, flags and version strings on a single static instance that other
 * classes read, such as CC_VideoReward picking its cooldown from the shop free times. Shortly
 * after start it uses two of these values to set up the menu. It shows PopUpdate when the app
 * version is behind version, and it turns on one of three mode panels according to
 * Android_GModeMenu.
 */
using UnityEngine;
using TMPro;

public class CC_Remote : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake claims this slot, and any later copy destroys its own GameObject
    /// in Awake, so every reader shares one set of values.
    /// </summary>
    public static CC_Remote current;
    public int Default_LuckyWheelTime;
    public int Defautl_ShopFreeTime; // shopfree

    public int Default_Freq_ShowAds;
    public int Paid_LuckyWheelTime;
    public int Paid_ShopFreeTime; // shopfree
    public int Numb_Lose_To_ShowStarterPack;
    public int Numb_Level_ToShowAds;
    public int Free_ShopFreeTime; // shopfree
    public int Free_LuckyWheelTime;//loginBonus
    public int Free_NumbLose_To_RewardGetBall;
    public int Free_Freq_To_ShowRewardGetBall;
    public int Numb_Lose_To_FreeUser;
    public int Freq_To_ShowSpecialPack;
    public int numbofbets;
    public string GiftCode;
    public bool UnityAds;
    public string version;
    public string version_IOS;
    public bool CommingSoon;
    public int Ios_GMode;   // 0; show 2 button. -1: online; 1: offline
    public int Android_GMode; // tuong tu
    public int Android_GModeMenu;

    public int numb_Multi_ShowAd;

    public GameObject OnlyMulti;
    public GameObject OnlyOffline;
    public GameObject Both;
    public int Bettax;
    public GameObject PopUpdate;

    public bool isShowFanFirst_Inter;
    public bool isShowFanFirst_Reward;
    private void Awake()
    {
        
        if (current)
            DestroyImmediate(gameObject);
        else
            current = this;

    }

    // Use this for initialization
    void Start()
    {
        // Runs HandleRemoteUpdate 0.2 seconds later by method name. It reads the fields as they
        // stand at that moment, and renaming the method silently stops the popup and panel logic.
        Invoke("HandleRemoteUpdate", 0.2f);
    }

    void HandleRemoteUpdate()
    {
        Debug.Log("xem lai");
        // Logs only the plain case-insensitive string comparison, not the version-aware check
        // below.
        Debug.Log(string.Compare(Application.version, version, true));
        // Compares as versions, part by part, where both parse: an app at 1.9 gets the popup when
        // version is 1.10, and an app at 1.10 does not when version is 1.9. Otherwise ("", "1.1-beta")
        // it compares the strings, ignoring case.
        if( System.Version.TryParse(Application.version, out System.Version app) && System.Version.TryParse(version, out System.Version remote)
            ? app < remote : string.Compare(Application.version, version, true) < 0)
        {
            PopUpdate.SetActive(true);            
        }
        
        // A value of 0 shows Both, 1 shows OnlyOffline and -1 shows OnlyMulti; any other value
        // leaves all three panels as they are in the scene. This reads Android_GModeMenu on every
        // platform.
        switch (Android_GModeMenu)
        {
            case 0:
                OnlyMulti.SetActive(false);
                OnlyOffline.SetActive(false);
                Both.SetActive(true);
                break;
            case 1:
                OnlyMulti.SetActive(false);
                OnlyOffline.SetActive(true);
                Both.SetActive(false);
                break;
            case -1:
                OnlyMulti.SetActive(true);
                OnlyOffline.SetActive(false);
                Both.SetActive(false);
                break;
        }
    }
}
