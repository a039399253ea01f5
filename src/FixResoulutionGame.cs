/*
 * Sets the gem shop's scale and anchored position from SetAspectRatio.current.indexScreen once at
 * Start, with the same values FixResolutionMenu uses for those indices; any other index leaves it
 * unchanged.
 */
using UnityEngine;

public class FixResoulutionGame : MonoBehaviour {
	public RectTransform transGemShop;
	// Use this for initialization
	void Start () {
		ResizeObj();
	}
	
	public void ResizeObj() {
		switch(SetAspectRatio.current.indexScreen) {
			case (1):
				transGemShop.localScale = vtDir(0.75f);
				transGemShop.anchoredPosition = new Vector2(0f, -127f);
				break;

			case (2):
				transGemShop.localScale = vtDir(0.75f);
				transGemShop.anchoredPosition = new Vector2(0f, -138f);
				break;
			case (3):
			case (7):
				transGemShop.localScale = vtDir(0.85f);
				break;
		}
	}
	public Vector3 vtDir(float value) {
		Vector3 vt3 = new Vector3(value, value, 1f);
		return vt3;
	}
}
