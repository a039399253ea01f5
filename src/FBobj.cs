/*
 * Hides its GameObject on start when PlayerPrefs has flagFB set to 1 and FBlogout set to 0.
 */
using UnityEngine;

public class FBobj : MonoBehaviour
{
    private void Start()
    {
        if(PlayerPrefs.GetInt("flagFB") == 1 && PlayerPrefs.GetInt("FBlogout")==0)
        {
            gameObject.SetActive(false);
        }
    }
}
