/*
 * Slides a notification banner in and out. After 0.1 s the title is set from id, where 0 gives the
 * daily-mission title and any other value the achievement title. rectMove then tweens in over 0.5
 * s, stays for 4 s and tweens back out.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopupNotify : MonoBehaviour
{
    public static PopupNotify instance; 
    public int id;
    public Text txtTitle, txtDes;
    public RectTransform rectMove;
    private void Awake()
    {
        instance = this;
    }
    public void ShowNotify()
    {
        StartCoroutine(IEShow());
    }
    IEnumerator IEShow()
    {
        yield return new WaitForSeconds(0.1f);
        if (id == 0)
        {
            txtTitle.text = "DAILY MISSION COMPLETED";
        }
        else
        {
            txtTitle.text = "ACHIEVEMENT COMPLETED";
        }
        rectMove.DOAnchorPos(new Vector2(3, 536), 0.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(4f);
        rectMove.DOAnchorPos(new Vector2(3, 899), 0.5f).SetEase(Ease.Linear);
    }
}
