using UnityEngine;

/// <summary>
/// The level screen's state (playing, tutorial, over).
/// </summary>
public class GamePlay : MonoBehaviour
{
	public static GamePlay Instance;
	public GameState GameStatus;

	void Awake()
	{
		Instance = this;
	}
}
