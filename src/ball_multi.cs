using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A ball of the online match: on the board, falling, or in the catapult until it is shot.
/// </summary>
public class ball_multi : MonoBehaviour
{
	public int mainColor;
	public bool Destroyed;
	public bool falling;
	public List<GameObject> nearBalls = new List<GameObject>();

	public void initball(BallColor color) { }

	public void connectNearBalls() { }

	public void checkNearestBall(ArrayList b) { }

	public void growUp() { }

	public void StartFall(bool alt) { }
}
