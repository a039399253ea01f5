using UnityEngine;

/// <summary>
/// Keeps the reward result popup that purchases and gifts open. Kept across scenes; copies destroy
/// themselves.
/// </summary>
public class PAY_Managaer : MonoBehaviour
{
	public static PAY_Managaer instance;
	public GameObject PopupSuccess;

	void Awake()
	{
		if (instance && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
