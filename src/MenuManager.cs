/*
 * Runs the main menu. Start restores the music and sound toggles from PlayerPrefs and gives three
 * Spine characters random costumes. It then drops bought packs from the banner rotation and resets
 * the daily data when the stored day of year differs from today. Last, it starts a coroutine that
 * refreshes the notify badge and cycles banners. Banner ids 0–10 index both lstBanner and
 * lstTransBanner and map to popup pages in SelectBanner. NextBanner and PreBanner step
 * idOpenSpecial through those ids and skip bought packs, and a 0.3 s lock in isCanClickBtn
 * throttles them. The class also loads scenes with a capped progress display and handles the
 * lucky-wheel fee, video ads, the Facebook login buttons and the store and group links.
 */
using System.Collections;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using System.Globalization;
using DG.Tweening;
using Facebook.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last MenuManager to wake is the one other code reaches through
    /// this field.
    /// </summary>
    public static MenuManager instance;
    public RectTransform recMusicOn;
    public RectTransform recMusicOff;
    public RectTransform recSoundOn;
    public RectTransform recSoundOff;

    public SkeletonGraphic char1;
    public SkeletonGraphic char2;
    public SkeletonGraphic char3;


    /// <summary>
    /// Costume indices picked in Start; SetSkinSelect1–3 pass them to the skin shop, so the shop
    /// selects the costume the menu character is wearing.
    /// </summary>
    private int rdCostumeChar1;
    private int rdCostumeChar2;
    private int rdCostumeChar3;

    public Shop shop;
    public GameObject btn_login;
    public GameObject btn_logout;
    public GameObject[] objLoginFb;
    public TextMeshProUGUI txtVersion;
    [Space(10)]
    [Header("Lucky Wheel")]
    public GameObject LukyController;
    public GameObject Nocoins;
    public Image imgAvt;
    public Text txtLoading;
    public Image imgLoadingBar;
    [Header("SPECIAL BANNER")]
    [Space(10)]
    public int idSpecialCurrent;
    public Text txtSalepro;
    /// <summary>
    /// Id of the banner whose popup is open, in the range 0–10; SelectBanner sets it and NextBanner
    /// and PreBanner step it.
    /// </summary>
    public int idOpenSpecial;
    public Button btnNext;
    public Button btnPre;
    public GameObject[] lstBanner;
    public float timeChangeBanner;
    /// <summary>
    /// Read once per rotation cycle; setting it to true ends the rotation coroutine when it next
    /// wakes, and the banner then showing stays active.
    /// </summary>
    public bool isStopRdBanner;
    /// <summary>
    /// Indexed by banner id. Navigation moves the newly opened banner to the old banner's sibling
    /// index when it sits lower, so it renders above the old one.
    /// </summary>
    public Transform[] lstTransBanner;
    /*    0 Gold
        1 StaterPack
        2 GreatPack
        3 Super
        4 BestDeal
        5 ComboPack1
        6 ComboPack2
        7 ConnectFb
        8 Special
        9 BestValue
        10 GoldV2*/

    [Header("AUDIO MANAGER")]
    [Space(10)]
    public Image imgSound;
    public Image imgMusic;
    public RectTransform recBtnSound;
    public RectTransform recBtnMusic;
    public TextMeshProUGUI txtSound;
    public TextMeshProUGUI txtMusic;
    [Space(10)]
    [Header("Archor Item")]
    public RectTransform recCoin1;
    public RectTransform recCoin2;
    public RectTransform recHeart;
    public MissionManager missionManager;
    public GameObject objNotify;

    /// <summary>
    /// Ids cycled by the rotation, set in the inspector and pruned by CheckIDSpecial; the rotation
    /// indexes it directly, so it has to keep at least one id.
    /// </summary>
    public List<int> lstIdSpecial = new List<int>();
    /// <summary>
    /// Only stores the static reference; setup that needs other singletons waits for Start.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// False for 0.3 s after a Next or Pre click; a click in that window returns without moving.
    /// </summary>
    public bool isCanClickBtn = true;
    IEnumerator IEWaitClickBtn()
    {
        isCanClickBtn = false;
        yield return new WaitForSeconds(0.3f);
        isCanClickBtn = true;
    }
    // Start is called before the first frame update
    void Start()
    {
        // A stored 0 means on, and 0 is also the default when the key is missing, so a fresh
        // install starts with music and sound on. Any other value counts as off and is rewritten
        // as -1, the only two values the toggles later expect.
        int isMusic = PlayerPrefs.GetInt("Music", 0);
        int isSound = PlayerPrefs.GetInt("Sound", 0);
        Debug.Log("Country: " + RegionInfo.CurrentRegion);
        //Music
        if (isMusic == 0)
        {
            game_controller.current.music = true;
            PlayerPrefs.SetInt("Music", 0);
            imgMusic.gameObject.SetActive(true);
            txtMusic.text = "On";
            recBtnMusic.anchoredPosition = new Vector2(70, -0.4f);
            SoundBase.Instance.playmusicmenu();
        }
        else
        {
            game_controller.current.music = false;
            PlayerPrefs.SetInt("Music", -1);
            imgMusic.gameObject.SetActive(false);
            recBtnMusic.anchoredPosition = new Vector2(-77, -0.4f);
            txtMusic.text = "Off";
            SoundBase.Instance.stopmusicmenu();
        }

        //Sound

        if (isSound == 0)
        {

            game_controller.current.sound = true;
            imgSound.gameObject.SetActive(true);
            recBtnSound.anchoredPosition = new Vector2(70, -0.4f);
            txtSound.text = "On";
            PlayerPrefs.SetInt("Sound", 0);

        }
        else
        {

            game_controller.current.sound = false;
            imgSound.gameObject.SetActive(false);
            recBtnSound.anchoredPosition = new Vector2(-77, -0.4f);
            txtSound.text = "Off";
            PlayerPrefs.SetInt("Sound", -1);
        }

        // Random.Range with ints excludes the upper bound, so the costumes are 0–5, 0–10 and 0–4;
        // skins named "costumes_" plus those numbers have to exist on the matching skeletons.
        rdCostumeChar1 = Random.Range(0, 6);
        rdCostumeChar2 = Random.Range(0, 11);
        rdCostumeChar3 = Random.Range(0, 5);
        char1.Skeleton.SetSkin("costumes_" + rdCostumeChar1);
        char2.Skeleton.SetSkin("costumes_" + rdCostumeChar2);
        char3.Skeleton.SetSkin("costumes_" + rdCostumeChar3);
        // The empty-string concatenation just turns the version into text.
        txtVersion.text = string.Empty + Application.version;
        CheckIDSpecial();

        // Screen indices 5 and 6 get fixed anchor positions for both coin widgets and the heart;
        // other screens keep the layout's positions.
        if (SetAspectRatio.current.indexScreen == 5 || SetAspectRatio.current.indexScreen == 6)
        {
            recCoin1.anchoredPosition = new Vector2(-175, -136);
            recCoin2.anchoredPosition = new Vector2(198, -88);
            recHeart.anchoredPosition = new Vector2(-198, -88);
        }


        // A missing key reads as 0, which never equals a day of year (1–366), so the first test
        // already catches a fresh install. The reset zeroes the shared mission timer and reloads
        // the reward data before the missions are reset, and only then stores today's day.
        if ((PlayerPrefs.GetInt("NEWDAY") != UnbiasedTime.Instance.Now().DayOfYear) || !PlayerPrefs.HasKey("NEWDAY"))
        {
            DailyrewardData.instance.ResetDailyKey();
            TimerManager.instance.countTime = 0;
            DailyrewardData.instance.Load();
            ConfigManager.instance.ResetMission();
            PlayerPrefs.SetInt("NEWDAY", UnbiasedTime.Instance.Now().DayOfYear);

        }


        // The 0.5 s delay also postpones CheckNotify and the Facebook login check, which run at
        // the start of the coroutine.
        StartCoroutine(IERdShowBanner(0.5f));
    }
    public void PostTest()
    {
        PostScoreTest(10, "VN", 23313);
        PostScoreTest(20, "VN", 3443);
        PostScoreTest(30, "VN", 445);
        PostScoreTest(100, "VN", 3124);
        PostScoreTest(20, "US", 585);
        PostScoreTest(50, "US", 543);
        PostScoreTest(500, "US", 8675);

    }

    /// <summary>
    /// Sends a GameSparks log event carrying the score and country as attributes; the callback only
    /// logs success or the error list.
    /// </summary>
    public void PostScoreTest(int scores, string country, int requestID)
    {
        new LogEventRequest().SetEventKey("HSWC")
            .SetEventAttribute("SCORE", scores)
            .SetEventAttribute("COUNTRY", country)

            .Send((response) => {
                if (!response.HasErrors)
                {
                    Debug.Log("Successful");
                }
                else

                { //Here you have access to an enumerable list of errors
                    Debug.Log("Failed: " + response.Errors);
                }
            });
    }

    /// <summary>
    /// The mission manager updates the reward list first. The badge is then hidden and turned back
    /// on at the first reward that is revealed but unclaimed, so an empty list leaves it hidden.
    /// </summary>
    public void CheckNotify()
    {
        missionManager.CheckRewardMission(DailyrewardData.instance.lst);
        objNotify.SetActive(false);
        for (int i = 0; i < DailyrewardData.instance.lst.Count; i++)
        {
            Core.DailyTask.DailyReward dr = DailyrewardData.instance.lst[i];
            if (dr.IsReveal == 1 && dr.IsClaim == 0)
            {
                objNotify.SetActive(true);
                break;
            }
        }
    }
    /// <summary>
    /// Every entry in objLoginFb is shown or hidden together.
    /// </summary>
    public void SetSttLoginFb(bool isCheck)
    {
        for (int i = 0; i < objLoginFb.Length; i++)
        {
            objLoginFb[i].SetActive(isCheck);
        }
    }
    /// <summary>
    /// A stored flag of 1 marks a pack as bought, and its id leaves the rotation; ids 5,
    /// 1, 2 and 3 match best_combo, special_0, special_1 and special_2, and flagFB removes id 7.
    /// </summary>
    public void CheckIDSpecial()
    {
        int _staterpack = PlayerPrefs.GetInt("special_0");
        int _greatpack = PlayerPrefs.GetInt("special_1");
        int _superpack = PlayerPrefs.GetInt("special_2");
        int _comboBest = PlayerPrefs.GetInt("best_combo");

        // While a sale is on, the label shows the proportion as a percent; for example, a
        // proportion of 30 reads "30%".
        if (game_controller.current.sale == 1)
        {
            txtSalepro.text = string.Empty + game_controller.current.proportion + "%";
        }
        else
        {
            txtSalepro.text = "Extra!";
        }


        // RemoveAll only drops ids present in the list, so running this again with unchanged flags
        // removes nothing more.
        lstIdSpecial.RemoveAll(id => (_comboBest == 1 && id == 5) || (_staterpack == 1 && id == 1)
            || (_greatpack == 1 && id == 2) || (_superpack == 1 && id == 3) || (PlayerPrefs.GetInt("flagFB") == 1 && id == 7));
    }

    /// <summary>
    /// Hides both arrows, touching only those currently active.
    /// </summary>
    public void HideButtonNextPre()
    {
        if (btnNext.gameObject.activeInHierarchy)
        {
            btnNext.gameObject.SetActive(false);

        }
        if (btnPre.gameObject.activeInHierarchy)
        {
            btnPre.gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Records the id, shows both arrows, disables Pre at 0 and Next at 10, then opens that id's
    /// page. An id outside 0–10 still updates the arrows but opens no page.
    /// </summary>
    public void SelectBanner(int id)
    {
        idOpenSpecial = id;

        btnNext.gameObject.SetActive(true);
        btnPre.gameObject.SetActive(true);
        if (idOpenSpecial == 0)
        {
            btnPre.interactable = false;
        }
        else
        {
            btnPre.interactable = true;
        }
        if (idOpenSpecial == 10)
        {
            btnNext.interactable = false;
        }
        else
        {
            btnNext.interactable = true;
        }
        // The gold banner (0) calls the shop's NotEnoughCoin before opening the gems page.
        switch (id)
        {
            /*    0 Gold
            1 StaterPack
            2 GreatPack
            3 Super
            4 BestDeal
            5 ComboPack1
            6 ComboPack2
            7 ConnectFb*/
            case 0:
                shop.NotEnoughCoin();
                popupcontroller.instance.ShowPage("GemsShop");
                break;
            case 1:
                popupcontroller.instance.ShowPage("StarterPack");
                break;
            case 2:
                popupcontroller.instance.ShowPage("GreatPack");
                break;
            case 3:
                popupcontroller.instance.ShowPage("SuperPack");
                break;
            case 4:
                popupcontroller.instance.ShowPage("BestDeal");
                break;
            case 5:
                popupcontroller.instance.ShowPage("ComboPack1");
                break;
            case 6:
                popupcontroller.instance.ShowPage("ComboPack2");
                break;
            case 7:
                popupcontroller.instance.ShowPage("ConnectFacebook");
                break;
            case 8:
                popupcontroller.instance.ShowPage("SpecialDeal");
                break;
            case 9:
                popupcontroller.instance.ShowPage("BestValue");
                break;
            case 10:
                popupcontroller.instance.ShowPage("GoldSub");
                break;

        }
    }
    /// <summary>
    /// Steps to the next banner, skips the bought packs and the Facebook banner when its flag is
    /// set, closes the open page and opens the new one.
    /// </summary>
    public void NextBanner()
    {
        // At id 10 the method does nothing; SelectBanner also disables the Next button there.
        if (idOpenSpecial < 10)
        {
            // The lock starts before the step, so a second click within 0.3 s returns here.
            if (isCanClickBtn)
            {
                StartCoroutine(IEWaitClickBtn());
            }
            else
            {
                return;
            }
            // Both sibling indices are read before the id moves; the reorder only happens when the
            // next banner sits below the current one in the hierarchy.
            int indexLastSpecial = lstTransBanner[idOpenSpecial].GetSiblingIndex();
            int indexNextIdSpecial = lstTransBanner[idOpenSpecial + 1].GetSiblingIndex();
            idOpenSpecial += 1;
            if (indexNextIdSpecial < indexLastSpecial)
            {
                lstTransBanner[idOpenSpecial].SetSiblingIndex(indexLastSpecial);
            }
            // The skip blocks run in the fixed order 5, 3, 2, 1, 7, and each repeats the step and
            // reorder for one more id. For example, from 4 with best_combo at 1, the first step
            // lands on 5 and this block moves on to 6.
            if (idOpenSpecial == 5)
            {
                int _comboBest = PlayerPrefs.GetInt("best_combo");

                if (_comboBest == 1)
                {

                    int indexLastSpecial_1 = lstTransBanner[idOpenSpecial].GetSiblingIndex();
                    int indexNextIdSpecial_1 = lstTransBanner[idOpenSpecial + 1].GetSiblingIndex();
                    idOpenSpecial += 1;
                    if (indexNextIdSpecial_1 < indexLastSpecial_1)
                    {
                        lstTransBanner[idOpenSpecial].SetSiblingIndex(indexLastSpecial_1);
                    }
                }

            }

            // From 2 with special_2 at 1, the first step reaches 3 and this block moves on to 4.
            if (idOpenSpecial == 3)
            {
                int _superpack = PlayerPrefs.GetInt("special_2");
                if (_superpack == 1)
                {
                    int indexLastSpecial_2 = lstTransBanner[idOpenSpecial].GetSiblingIndex();
                    int indexNextIdSpecial_2 = lstTransBanner[idOpenSpecial + 1].GetSiblingIndex();
                    idOpenSpecial += 1;
                    if (indexNextIdSpecial_2 < indexLastSpecial_2)
                    {
                        lstTransBanner[idOpenSpecial].SetSiblingIndex(indexLastSpecial_2);
                    }

                }
            }


            if (idOpenSpecial == 2)
            {
                int _greatpack = PlayerPrefs.GetInt("special_1");
                if (_greatpack == 1)
                {
                    int indexLastSpecial_3 = lstTransBanner[idOpenSpecial].GetSiblingIndex();
                    int indexNextIdSpecial_3 = lstTransBanner[idOpenSpecial + 1].GetSiblingIndex();
                    idOpenSpecial += 1;
                    if (indexNextIdSpecial_3 < indexLastSpecial_3)
                    {
                        lstTransBanner[idOpenSpecial].SetSiblingIndex(indexLastSpecial_3);
                    }

                }
            }

            if (idOpenSpecial == 1)
            {
                int _staterpack = PlayerPrefs.GetInt("special_0");

                if (_staterpack == 1)
                {
                    int indexLastSpecial_4 = lstTransBanner[idOpenSpecial].GetSiblingIndex();
                    int indexNextIdSpecial_4 = lstTransBanner[idOpenSpecial + 1].GetSiblingIndex();
                    idOpenSpecial += 1;
                    if (indexNextIdSpecial_4 < indexLastSpecial_4)
                    {
                        lstTransBanner[idOpenSpecial].SetSiblingIndex(indexLastSpecial_4);
                    }
                }
            }

            // From 6 with flagFB at 1, the step reaches 7 and this block moves on to 8, passing
            // over the Facebook banner.
            if (idOpenSpecial == 7 && PlayerPrefs.GetInt("flagFB") == 1)
            {
                int indexLastSpecial_5 = lstTransBanner[idOpenSpecial].GetSiblingIndex();
                int indexNextIdSpecial_5 = lstTransBanner[idOpenSpecial + 1].GetSiblingIndex();
                idOpenSpecial += 1;
                if (indexNextIdSpecial_5 < indexLastSpecial_5)
                {
                    lstTransBanner[idOpenSpecial].SetSiblingIndex(indexLastSpecial_5);
                }
            }


            // The open page is closed before SelectBanner opens the next one, so only one banner
            // page is on the popup stack at a time.
            popupcontroller.instance.PreviousPage();
            SelectBanner(idOpenSpecial);
        }
    }
    /// <summary>
    /// Mirrors NextBanner in the downward direction and stops at id 0.
    /// </summary>
    public void PreBanner()
    {
        if (idOpenSpecial > 0)
        {
            if (isCanClickBtn)
            {
                StartCoroutine(IEWaitClickBtn());
            }
            else
            {
                return;
            }
            int indexLastSpecial = 0;
            int indexNextIdSpecial = 0;
            indexLastSpecial = lstTransBanner[idOpenSpecial].GetSiblingIndex();
            bool isError = false;
            // A null entry below skips the reorder, but the id still moves down.
            if (lstTransBanner[idOpenSpecial - 1] != null)
            {
                indexNextIdSpecial = lstTransBanner[idOpenSpecial - 1].GetSiblingIndex();
            }
            else
            {
                isError = true;
            }


            idOpenSpecial -= 1;
            if (indexNextIdSpecial < indexLastSpecial && !isError)
            {
                lstTransBanner[idOpenSpecial].SetSiblingIndex(indexLastSpecial);
            }
            // On a downward step, the check order 5, 3, 2, 1, 7 lets bought packs chain. For
            // example, from 4 with special_2, special_1 and special_0 all at 1, the id goes 3, 2,
            // 1 and lands on 0.
            if (idOpenSpecial == 5)
            {
                int _comboBest = PlayerPrefs.GetInt("best_combo");

                if (_comboBest == 1)
                {
                    int indexLastSpecial_1 = 0;
                    int indexNextIdSpecial_1 = 0;
                    indexLastSpecial_1 = lstTransBanner[idOpenSpecial].GetSiblingIndex();
                    isError = false;
                    if (lstTransBanner[idOpenSpecial - 1] != null)
                    {
                        indexNextIdSpecial_1 = lstTransBanner[idOpenSpecial - 1].GetSiblingIndex();
                    }
                    else
                    {
                        isError = true;
                    }

                    idOpenSpecial -= 1;
                    if (indexNextIdSpecial_1 < indexLastSpecial_1 && !isError)
                    {
                        lstTransBanner[idOpenSpecial].SetSiblingIndex(indexLastSpecial_1);
                    }
                }

            }

            if (idOpenSpecial == 3)
            {
                int _superpack = PlayerPrefs.GetInt("special_2");
                if (_superpack == 1)
                {
                    int indexLastSpecial_2 = 0;
                    int indexNextIdSpecial_2 = 0;
                    indexLastSpecial_2 = lstTransBanner[idOpenSpecial].GetSiblingIndex();
                    isError = false;
                    if (lstTransBanner[idOpenSpecial - 1] != null)
                    {
                        indexNextIdSpecial_2 = lstTransBanner[idOpenSpecial - 1].GetSiblingIndex();
                    }
                    else
                    {
                        isError = true;
                    }

                    idOpenSpecial -= 1;
                    if (indexNextIdSpecial_2 < indexLastSpecial_2 && !isError)
                    {
                        lstTransBanner[idOpenSpecial].SetSiblingIndex(indexLastSpecial_2);
                    }

                }
            }


            if (idOpenSpecial == 2)
            {
                int _greatpack = PlayerPrefs.GetInt("special_1");
                if (_greatpack == 1)
                {
                    int indexLastSpecial_3 = 0;
                    int indexNextIdSpecial_3 = 0;
                    indexLastSpecial_3 = lstTransBanner[idOpenSpecial].GetSiblingIndex();
                    isError = false;
                    if (lstTransBanner[idOpenSpecial - 1] != null)
                    {
                        indexNextIdSpecial_3 = lstTransBanner[idOpenSpecial - 1].GetSiblingIndex();
                    }
                    else
                    {
                        isError = true;
                    }

                    idOpenSpecial -= 1;
                    if (indexNextIdSpecial_3 < indexLastSpecial_3 && !isError)
                    {
                        lstTransBanner[idOpenSpecial].SetSiblingIndex(indexLastSpecial_3);
                    }

                }
            }

            if (idOpenSpecial == 1)
            {
                int _staterpack = PlayerPrefs.GetInt("special_0");

                if (_staterpack == 1)
                {
                    int indexLastSpecial_4 = 0;
                    int indexNextIdSpecial_4 = 0;
                    indexLastSpecial_4 = lstTransBanner[idOpenSpecial].GetSiblingIndex();
                    isError = false;
                    if (lstTransBanner[idOpenSpecial - 1] != null)
                    {
                        indexNextIdSpecial_4 = lstTransBanner[idOpenSpecial - 1].GetSiblingIndex();
                    }
                    else
                    {
                        isError = true;
                    }

                    idOpenSpecial -= 1;
                    if (indexNextIdSpecial_4 < indexLastSpecial_4 && !isError)
                    {
                        lstTransBanner[idOpenSpecial].SetSiblingIndex(indexLastSpecial_4);
                    }
                }
            }
            // From 8 with flagFB at 1, the step reaches 7 and this block moves on to 6.
            if (idOpenSpecial == 7 && PlayerPrefs.GetInt("flagFB") == 1)
            {
                int indexLastSpecial_5 = 0;
                int indexNextIdSpecial_5 = 0;
                indexLastSpecial_5 = lstTransBanner[idOpenSpecial].GetSiblingIndex();
                isError = false;
                if (lstTransBanner[idOpenSpecial - 1] != null)
                {
                    indexNextIdSpecial_5 = lstTransBanner[idOpenSpecial - 1].GetSiblingIndex();
                }
                else
                {
                    isError = true;
                }

                idOpenSpecial -= 1;
                if (indexNextIdSpecial_5 < indexLastSpecial_5 && !isError)
                {
                    lstTransBanner[idOpenSpecial].SetSiblingIndex(indexLastSpecial_5);
                }
            }
            popupcontroller.instance.PreviousPage();
            SelectBanner(idOpenSpecial);
        }
    }
    /// <summary>
    /// After the delay it refreshes the badge and, when Facebook is already logged in, shows the
    /// logout button and avatar. It then shows idSpecialCurrent and swaps banners every
    /// timeChangeBanner seconds.
    /// </summary>
    IEnumerator IERdShowBanner(float t)
    {
        yield return new WaitForSeconds(t);
        CheckNotify();
        /*    0 Gold
			1 StaterPack
			2 GreatPack
			3 Super
			4 BestDeal
			5 ComboPack1
			6 ComboPack2
			7 ConnectFb*/
        if (FB.IsLoggedIn)
        {
            LoginCallback(true);
            SetAvatar();
        }

        // nextBanner starts at 0 and is increased before use, so the first swap goes to
        // lstIdSpecial[1]. For example, with [0, 4, 8] and a starting id of 0, the order is 0, 4,
        // 8, 0, 4 and so on; a one-entry list wraps straight back to index 0.
        int count = 0;
        lstBanner[idSpecialCurrent].SetActive(true);
        int nextBanner = 0;
        yield return new WaitForSeconds(timeChangeBanner);
        while (true)
        {
            if (isStopRdBanner)
            {
                break;
            }
            // The current banner is hidden before the next one is shown, so only one rotation
            // banner is visible at a time.
            lstBanner[idSpecialCurrent].SetActive(false);
            nextBanner += 1;
            if (nextBanner > lstIdSpecial.Count - 1)
            {
                nextBanner = 0;
            }
            idSpecialCurrent = lstIdSpecial[nextBanner];
            lstBanner[idSpecialCurrent].SetActive(true);
            yield return new WaitForSeconds(timeChangeBanner);
        }
    }
    /// <summary>
    /// Flips the stored toggle; a missing key defaults to -1 here, so the first press turns sound
    /// on. Any value other than 0 or -1 leaves everything unchanged.
    /// </summary>
    public void SetSound()
    {
        int isSound = PlayerPrefs.GetInt("Sound", -1);
        if (isSound == -1)
        {
            game_controller.current.sound = true;
            imgSound.gameObject.SetActive(true);
            recBtnSound.anchoredPosition = new Vector2(70, -0.4f);
            txtSound.text = "On";
            PlayerPrefs.SetInt("Sound", 0);

        }
        else if (isSound == 0)
        {

            game_controller.current.sound = false;
            imgSound.gameObject.SetActive(false);
            recBtnSound.anchoredPosition = new Vector2(-77, -0.4f);
            txtSound.text = "Off";
            PlayerPrefs.SetInt("Sound", -1);
        }
    }
    /// <summary>
    /// Same toggle rule as SetSound, plus starting or stopping the menu music through SoundBase.
    /// </summary>
    public void SetMusic()
    {
        int isMusic = PlayerPrefs.GetInt("Music", -1);
        Debug.Log("isMusic: " + isMusic);
        if (isMusic == -1)
        {
            game_controller.current.music = true;
            PlayerPrefs.SetInt("Music", 0);
            imgMusic.gameObject.SetActive(true);
            txtMusic.text = "On";
            recBtnMusic.anchoredPosition = new Vector2(70, -0.4f);
            SoundBase.Instance.playmusicmenu();
        }
        else if (isMusic == 0)
        {
            game_controller.current.music = false;
            PlayerPrefs.SetInt("Music", -1);
            imgMusic.gameObject.SetActive(false);
            recBtnMusic.anchoredPosition = new Vector2(-77, -0.4f);
            txtMusic.text = "Off";
            SoundBase.Instance.stopmusicmenu();
        }
    }
    /// <summary>
    /// The login button shows only while logged out and the logout button only while logged in.
    /// </summary>
    public void LoginCallback(bool login)
    {
        btn_login.SetActive(!login);
        btn_logout.SetActive(login);
    }
    public void SetAvatar()
    {
        imgAvt.overrideSprite = FB_Controller.saveAvatar;
    }
    /// <summary>
    /// Both scene loads go through AsynchronousLoad, with its capped progress display.
    /// </summary>
    public void LoadSceneMap()
    {
        StartCoroutine(AsynchronousLoad("map"));

    }
    public void loadMutigame()
    {

        StartCoroutine(AsynchronousLoad("multi_game"));
    }
    IEnumerator loadAsync(string levelName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);
        while (!operation.isDone)
        {
            // Unity reports loading progress only up to 0.9 before activation, so dividing by 0.9
            // and clamping maps it onto 0–1; for example, 0.45 becomes 50%.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            txtLoading.text = "Loading " + (int)(progress * 100f) + "%";
            imgLoadingBar.fillAmount += progress;
            yield return operation.isDone;
        }
    }
    /// <summary>
    /// Holds activation until loading reaches 0.9 and meanwhile shows progress only up to a random
    /// cap. For example, with a cap of 55, a progress of 0.3 shows "Loading 30%" with the bar at
    /// 0.3. At 0.6 the text reads "Loading 55%" and the bar stays where it last was.
    /// </summary>
    IEnumerator AsynchronousLoad(string scene)
    {
        // Waits one frame before the load request starts.
        yield return null;
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        ao.allowSceneActivation = false;
        var configManager = ConfigManager.instance;
        // The int Range gives a cap of 30–79 percent, kept on ConfigManager.instance rather than
        // in a local variable.
        configManager.rdLoadingScene = Random.Range(30, 80);
        while (!ao.isDone)
        {
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            if (progress < configManager.rdLoadingScene / 100f)
            {
                txtLoading.text = "Loading " + (int)(progress * 100f) + "%";
                imgLoadingBar.fillAmount = progress;
            }
            else
            {
                txtLoading.text = "Loading " + configManager.rdLoadingScene + "%";
            }
            // Once progress reaches 0.9, activation is allowed and isDone becomes true when the
            // scene switch completes, ending the loop.
            if (Mathf.Approximately(ao.progress, 0.9f))
            {
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    /// <summary>
    /// A round costs 250 gems, and a balance of exactly 250 is enough. Otherwise it plays the error
    /// sound (only while sound is on) and shows the Nocoins panel.
    /// </summary>
    public void PaytoLukyWheel()
    {
        if (game_controller.current.Gems >= 250)
        {
            game_controller.current.SpendGems(250);
            LukyController.GetComponent<I2.MiniGames.MiniGame_Controller>().AllowPayRound();
        }
        else
        {
            if (game_controller.current.sound)
            {
                SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.Error);
            }
            Nocoins.SetActive(true);
        }
    }
    public void ShowVideoAd(int id)
    {
        CC_Interface.Current.ShowVideoAd(id);
    }
    public void JoinGroup()
    {

        // If the app link opens the Facebook app, the game loses the focus and the web page is
        // not opened; if the game keeps the focus for one second, the web page opens instead.
        Application.OpenURL("fb://group/100000000000001");
        Invoke("OpenGroupPage", 1.0f);
    }
    void OpenGroupPage()
    {
        Application.OpenURL("https://www.facebook.com/groups/100000000000001");
    }
    /// <summary>
    /// CancelInvoke removes only a call still pending; once the one-second delay has passed, losing
    /// focus has no effect.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            CancelInvoke("OpenGroupPage");
        }
    }
    /// <summary>
    /// The store page is built from the running app's own identifier.
    /// </summary>
    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    /// <summary>
    /// Each of the three methods passes its character's random costume, so the shop opens on the
    /// costume shown in the menu.
    /// </summary>
    public void SetSkinSelect1(SkinShop skinShop)
    {
        skinShop.SelectSkin(rdCostumeChar1);
    }
    public void SetSkinSelect2(SkinShop skinShop)
    {
        skinShop.SelectSkin(rdCostumeChar2);
    }
    public void SetSkinSelect3(SkinShop skinShop)
    {
        skinShop.SelectSkin(rdCostumeChar3);
    }
}
