using UnityEngine;

/// <summary>
/// A board's danger-line marker: normal, or the warning while the board is at the line.
/// </summary>
public class GameStatus : MonoBehaviour
{
	public GameObject normal;
	public GameObject warning;

	public void SetNormal()
	{
		normal.SetActive(true);
		warning.SetActive(false);
	}

	public void SetWarning()
	{
		normal.SetActive(false);
		warning.SetActive(true);
	}
}
