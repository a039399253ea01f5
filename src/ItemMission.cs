/*
 * Shows one daily-mission row in one of three visual states: not open, claimable or claimed. A
 * claim first adds the reward's gems and records the claim through DailyrewardFactory. It then
 * shows the result popup and raises a claim counter kept in PlayerPrefs. Last, it switches the row
 * to the claimed state and asks MissionManager to recheck every gift. The frame sprite comes from
 * missionManager.lstSttItemMission: index 0 for not open, index 1 for claimable and claimed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ItemMission : MonoBehaviour
{
    public int ID, max, current, isClaim, isRevealed, coinsReward;
    public Button btnInfor, btnClaim, btnSuccess;
    public Text txtInfor, txtProcess, txtCoin;
    public Core.DailyTask.DailyReward dailyReward;
    public Outline outLine;
    public Image imgFrame;
    public RectTransform rectFrameBtn;
    public MissionManager missionManager;
    /// <summary>
    /// Fourteen-slot array handed to the result popup; only slot 2 is written here, with the gem
    /// amount, so every other slot stays zero.
    /// </summary>
    int[] arritem = new int[14];
    public void OnClaim()
    {
        isClaim = 1;
        game_controller.current.AddGems(dailyReward.GiftReward);
        arritem[2] = dailyReward.GiftReward;
        DailyrewardFactory dr = new DailyrewardFactory();
        dr.SaveClaimClient(dailyReward);

        missionManager.popupSuccess.GetComponent<Result_Pop>().OpenResul(true, arritem);
        // The counter defaults to 0, so the first claim stores 1, and it carries over between
        // sessions.
        int countMini = PlayerPrefs.GetInt("CountGifted_Mission", 0);
        countMini += 1;
        PlayerPrefs.SetInt("CountGifted_Mission", countMini);
        ItemClaimed();
        missionManager.CheckGiftAll();
    }
    public void ItemClaimed()
    {
        btnClaim.gameObject.SetActive(false);
        btnInfor.gameObject.SetActive(false);
        btnSuccess.gameObject.SetActive(true);
        imgFrame.overrideSprite = missionManager.lstSttItemMission[1];
        txtInfor.color = new Color32(255, 255, 255, 255);
        outLine.enabled = true;
    }
    public void CanClaim()
    {
        btnClaim.gameObject.SetActive(true);
        btnInfor.gameObject.SetActive(false);
        btnSuccess.gameObject.SetActive(false);
        imgFrame.overrideSprite = missionManager.lstSttItemMission[1];
        txtInfor.color = new Color32(255, 255, 255, 255);
        outLine.enabled = true;
        // For reward type 11 the button frame gets a fixed size; NotOpen does the same, while
        // ItemClaimed leaves the size as it is.
        if (dailyReward.Type == 11)
        {
            rectFrameBtn.sizeDelta = new Vector2(197, 43f);
        }
    }
    public void NotOpen()
    {
        btnClaim.gameObject.SetActive(false);
        btnInfor.gameObject.SetActive(true);
        btnSuccess.gameObject.SetActive(false);
        imgFrame.overrideSprite = missionManager.lstSttItemMission[0];
        txtInfor.color = new Color32(151, 72, 65, 255);
        outLine.enabled = false;
        if (dailyReward.Type == 11)
        {
            rectFrameBtn.sizeDelta = new Vector2(197, 43f);
        }
    }

}
