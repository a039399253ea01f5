/*
 * Animates a loading label by appending zero to three dots to showText every half second, then
 * cycling back to none.
 */
using TMPro;
using UnityEngine;

public class LoadingText : MonoBehaviour
{
    public string showText;
    public TextMeshProUGUI loadingtext; 
    private int numdot;
    private void OnEnable()
    {
        // Clearing earlier invokes first keeps repeated enables from stacking several timers on
        // the same label.
        CancelInvoke();
        InvokeRepeating("loadingplay", 0.5f, 0.5f);
    }

    private void loadingplay()
    {
        switch (numdot)
        {
            case 0:
                loadingtext.text = showText;
                break;
            case 1:
                loadingtext.text = showText+".";
                break;
            case 2:
                loadingtext.text = showText+"..";
                break;
            case 3:
                loadingtext.text = showText+"...";
                break;
        }
        numdot++;
        // Wraps 3 back to 0, so the label shows showText with no dots, then one, two and three
        // dots, and repeats. numdot is kept across enables, so the cycle resumes where it stopped.
        numdot = numdot % 4;

    }
}
