/*
 * Fits the menu's UI elements, assigned in the Inspector, to the screen index held by
 * SetAspectRatio.current. Start runs ResizeObj once. ResizeObj reads indexScreen and writes fixed
 * scales and anchored positions over the scene values, using vtDir to build uniform scale vectors.
 * ResizeObj is public, so it can be run again after indexScreen changes.
 */
using UnityEngine;

public class FixResolutionMenu : MonoBehaviour {
	public Transform transBg;
	public RectTransform transBanner;
	public RectTransform transTopBar;
	public RectTransform transBtnPlay;
	public RectTransform transBannerSale;
	public RectTransform transbotPn;
	public RectTransform transGemShop;
	public RectTransform transBgInFashion;
	public RectTransform popupInFashion;
	public RectTransform transFreeCoin;
	public RectTransform transLb;
	public RectTransform transMission;
	public RectTransform transBoth;

	void Start() {
		ResizeObj();
	}

	public void ResizeObj() {
		// Any index other than 1, 2, 3 or 7 matches no case and leaves every element as laid out
		// in the scene.
		switch(SetAspectRatio.current.indexScreen) {
			case (1):
				transBg.localScale = new Vector3(1.35f, 1.1f, 1f);
				transBanner.localScale = vtDir(0.85f);
				transBanner.anchoredPosition = new Vector2(2f, 188f);
				transBannerSale.localScale = vtDir(0.9f);
				transBannerSale.anchoredPosition = new Vector2(0.1f,263f);
				transBtnPlay.localScale = vtDir(0.8f);
				transBtnPlay.anchoredPosition = new Vector2(0f, -158f);
				transbotPn.localScale = vtDir(0.9f);
				transbotPn.anchoredPosition = new Vector2(0f, -4f);
				transGemShop.localScale = vtDir(0.75f);
				transGemShop.anchoredPosition = new Vector2(0f, -127f);
				transBgInFashion.localScale = vtDir(0.9f);
				transBgInFashion.anchoredPosition = new Vector2(0f, 382f);
				popupInFashion.localScale = vtDir(0.9f);
				popupInFashion.anchoredPosition = new Vector2(0f,-278f);
				transFreeCoin.localScale = vtDir(0.8f);
				transLb.localScale = vtDir(0.9f);
				transMission.localScale = vtDir(0.8f);
				transBoth.localScale = vtDir(0.8f);
				transBoth.anchoredPosition = new Vector2(-6.5f,140f);
				break;

			// This matches case 1 except for four things: the play button moves to (-9, -193), the
			// gem shop to y -138 and the fashion background to y 283, and the mission panel scales
			// to 0.85.
			case (2):
				transBg.localScale = new Vector3(1.35f, 1.1f, 1f);
				transBanner.localScale = vtDir(0.85f);
				transBanner.anchoredPosition = new Vector2(2f, 188f);
				transBannerSale.localScale = vtDir(0.9f);
				transBannerSale.anchoredPosition = new Vector2(0.1f,263f);
				transBtnPlay.localScale = vtDir(0.8f);
				transBtnPlay.anchoredPosition = new Vector2(-9f, -193f);
				transbotPn.localScale = vtDir(0.9f);
				transbotPn.anchoredPosition = new Vector2(0f, -4f);
				transGemShop.localScale = vtDir(0.75f);
				transGemShop.anchoredPosition = new Vector2(0f, -138f);
				transBgInFashion.localScale = vtDir(0.9f);
				transBgInFashion.anchoredPosition = new Vector2(0f, 283f);
				popupInFashion.localScale = vtDir(0.9f);
				popupInFashion.anchoredPosition = new Vector2(0f,-278f);
				transFreeCoin.localScale = vtDir(0.8f);
				transLb.localScale = vtDir(0.9f);
				transMission.localScale = vtDir(0.85f);
				transBoth.localScale = vtDir(0.8f);
				transBoth.anchoredPosition = new Vector2(-6.5f,140f);
				break;
			case (3):
			case (7):
				// Indices 3 and 7 share this branch, which touches only four elements; the rest
				// keep their scene values, and the background uses 1.15 on x.
				transBg.localScale = new Vector3(1.15f, 1.1f, 1f);
				transBannerSale.anchoredPosition = new Vector2(0f, 273f);
				transMission.localScale = vtDir(0.9f);
				transGemShop.localScale = vtDir(0.85f);
				break;
		}
	}
	/// <summary>
	/// Returns a scale of (value, value, 1), so vtDir(0.85f) gives (0.85, 0.85, 1) and the z axis
	/// stays unscaled.
	/// </summary>
	public Vector3 vtDir(float value) {
		Vector3 vt3 = new Vector3(value, value, 1f);
		return vt3;
	}
}
