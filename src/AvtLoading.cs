using UnityEngine;

/// <summary>
/// Scrolls the avatars shown while an opponent is searched for, until StopScroll.
/// </summary>
public class AvtLoading : MonoBehaviour
{
	public RectTransform content;
	public float speed = 600f;
	public float loopHeight = 600f;
	bool scrolling;

	void OnEnable()
	{
		scrolling = true;
	}

	void Update()
	{
		if (!scrolling)
			return;
		float y = content.anchoredPosition.y + speed * Time.deltaTime;
		content.anchoredPosition = new Vector2(content.anchoredPosition.x, y % loopHeight);
	}

	public void StopScroll()
	{
		scrolling = false;
	}
}
