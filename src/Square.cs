using UnityEngine;

/// <summary>
/// A place that holds one ball: Busy is the ball, or null.
/// </summary>
public class Square : MonoBehaviour
{
	public GameObject Busy;
}
