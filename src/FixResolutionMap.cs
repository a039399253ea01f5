/*
 * Sets the scale and anchored position of four UI rects at startup from the screen index in
 * SetAspectRatio.current, leaving them as the scene set them when no case matches.
 */
using UnityEngine;

public class FixResolutionMap : MonoBehaviour {
	public RectTransform transMission;
	public RectTransform transbtnGr;
	public RectTransform transpnGr;
	public RectTransform transGemShop;

	void Start(){
		Resize ();
	}
	public void Resize()
	{
		// Cases 3 and 7 change only scale, and any index not listed changes nothing.
		switch(SetAspectRatio.current.indexScreen)
		{
		case 1:
			transMission.localScale = vtDir(0.8f);
			transbtnGr.localScale = vtDir(0.85f);
			transbtnGr.anchoredPosition = new Vector2(-192,-266);
			transpnGr.anchoredPosition = new Vector2(135,-286);
			transGemShop.localScale = vtDir(0.75f);
			transGemShop.anchoredPosition = new Vector2(0,-127);
			break;
		case 2:
			transMission.localScale = vtDir(0.9f);
			transbtnGr.localScale = vtDir(0.9f);
			transbtnGr.anchoredPosition = new Vector2(-195,-292);
			transpnGr.anchoredPosition = new Vector2(135,-286);
			transGemShop.localScale = vtDir(0.75f);
			transGemShop.anchoredPosition = new Vector2(0,-138);
			break;
		case 3:
		case 7:
			transMission.localScale = vtDir(0.9f);
			transGemShop.localScale = vtDir(0.85f);
			break;
		}
	}


	public Vector3 vtDir(float value)
	{
		// Z stays 1, so only width and height scale: 0.8 gives (0.8, 0.8, 1).
		Vector3 vec = new Vector3(value,value,1);
		return vec;
	}
}
