using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The online match's boards: the player's cells and balls, and the opponent's board.
/// </summary>
public class CreateMap : MonoBehaviour
{
	public static CreateMap Instance;
	public float sizeX;
	public float sizeY;
	public int Maxcolumns;
	public int Maxrows;
	public int ExtraLine;
	public float StartMeshPosi;
	public List<int> Map = new List<int>();

	void Awake()
	{
		Instance = this;
	}

	public void InitMesh() { }

	public GameObject GetSquare(int row, int col) { return null; }

	public void InitMap() { }

	public GameObject createBall(Vector3 position, BallColor color, bool newBall, bool stopDown) { return null; }

	public void ReLoadEnemyMap(List<int> codes, int nextBall, string path) { }

	public void DownEnemyMap(int rows) { }

	public void ResetMap() { }
}
