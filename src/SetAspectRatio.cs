using UnityEngine;

/// <summary>
/// Sorts the screen by its height/width ratio into the layout categories that the Fix* scripts read:
/// 1 (4:3), 2 (3:2), 3 (16:10), 7 (5:3), 4 (16:9, the authored layout), 5 and 6 (taller).
/// </summary>
public class SetAspectRatio : MonoBehaviour
{
	public static SetAspectRatio current;
	public int indexScreen;

	void Awake()
	{
		if (current && current != this)
		{
			Destroy(gameObject);
			return;
		}
		current = this;
		DontDestroyOnLoad(gameObject);
		float ratio = (float)Screen.height / Screen.width;
		if (ratio < 1.4f) indexScreen = 1;
		else if (ratio < 1.55f) indexScreen = 2;
		else if (ratio < 1.63f) indexScreen = 3;
		else if (ratio < 1.7f) indexScreen = 7;
		else if (ratio < 1.8f) indexScreen = 4;
		else if (ratio < 2.1f) indexScreen = 5;
		else indexScreen = 6;
	}
}
