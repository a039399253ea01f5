/*
 * Builds the player's board as a grid of cells under Mesh and fills it from Map, then redraws the
 * opponent's board from the codes it sends. InitMesh must run before InitMap, because InitMap and
 * GetSquare read the squares list that InitMesh fills row by row. The opponent's board reuses the
 * same cell geometry, scaled by EnemyScale. ResetMap clears the balls and boxes but keeps the
 * cells.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The online match's boards: the player's cells and balls, and the opponent's board.
/// Cells are laid from the mesh's origin (row 0, column 0) rightwards and downwards; odd rows sit half a
/// ball to the right.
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
	public Transform Mesh;
	public Transform fixedBalls;
	public GameObject ball;
	public Transform EnemyBoard;
	public GameObject enemyBall;
	[Tooltip("The opponent's board is drawn at this fraction of the player's cell size.")]
	public float EnemyScale = 0.3f;
	List<GameObject> squares = new List<GameObject>();
	List<int> enemyCodes = new List<int>();
	float enemyTop;

	void Awake()
	{
		Instance = this;
		enemyTop = EnemyBoard.localPosition.y;
	}

	Vector3 Cell(int row, int col)
	{
		// Example: with sizeX 1 and sizeY 0.9, row 1, column 2 gives (2.5, -0.9).
		return new Vector3(col * sizeX + row % 2 * sizeX / 2, -row * sizeY);
	}

	public void InitMesh()
	{
		// Old cells are destroyed first, so calling InitMesh again does not stack a second grid.
		foreach (GameObject s in squares)
			Destroy(s);
		squares.Clear();
		Mesh.localPosition = new Vector3(Mesh.localPosition.x, StartMeshPosi);
		for (int r = 0; r < Maxrows + ExtraLine; r++)
		{
			for (int c = 0; c < Maxcolumns; c++)
			{
				GameObject s = new GameObject("cell " + r + "," + c);
				s.AddComponent<box_multi>();
				s.transform.SetParent(Mesh, false);
				s.transform.localPosition = Cell(r, c);
				squares.Add(s);
			}
		}
	}

	public GameObject GetSquare(int row, int col)
	{
		// Cells are stored row-major. With Maxcolumns 8, row 2, column 3 is index 19.
		return squares[row * Maxcolumns + col];
	}

	public void InitMap()
	{
		// Map codes follow the same row-major order as squares. A code of 0 or less leaves the
		// cell empty, and codes past the last cell are ignored.
		for (int i = 0; i < Map.Count && i < squares.Count; i++)
		{
			if (Map[i] > 0)
				createBall(squares[i].transform.position, (BallColor)Map[i], false, false).GetComponent<ball_multi>().Fix(squares[i].GetComponent<Square>());
		}
		multi_controller mc = multi_controller.current;
		Load(mc.box1, mc.createFirstBall(mc.box1.position));
		Load(mc.box2, mc.createFirstBall(mc.box2.position));
		mc.ballInHand = true;
	}

	/// <summary>Puts a ball in a catapult box (the ball in hand, or the next one).</summary>
	public void Load(Transform box, GameObject b)
	{
		box.GetComponent<Square>().Busy = b;
		b.transform.SetParent(box);
		b.transform.localPosition = Vector3.zero;
	}

	public GameObject createBall(Vector3 position, BallColor color, bool newBall, bool stopDown)
	{
		Dictionary<int, BallColor> onBoard = multi_controller.current.colorsDict;
		// With stopDown, a colour missing from colorsDict is swapped for an entry picked at a
		// random key from 0 to Count-1.
		if (stopDown && onBoard.Count > 0 && !onBoard.ContainsValue(color))
			color = onBoard[UnityEngine.Random.Range(0, onBoard.Count)];
		GameObject b = Instantiate(ball, position, Quaternion.identity);
		b.GetComponent<ball_multi>().initball(color);
		if (newBall)
			multi_controller.current.NextBallColor = (int)color;
		return b;
	}

	public void ReLoadEnemyMap(List<int> codes, int nextBall, string path)
	{
		foreach (Transform t in EnemyBoard)
			Destroy(t.gameObject);
		// A ball of the opponent's last board that is not on this one pops where it was.
		for (int i = 0; i < enemyCodes.Count; i++)
		{
			// An index past the end of the new list counts as empty.
			if (enemyCodes[i] > 0 && (i >= codes.Count || codes[i] <= 0))
				multi_controller.current.Eexplode(EnemyBoard.position + Cell(i / Maxcolumns, i % Maxcolumns) * EnemyScale, EnemyScale);
		}
		enemyCodes = new List<int>(codes);
		for (int i = 0; i < codes.Count; i++)
		{
			if (codes[i] <= 0)
				continue;
			GameObject b = Instantiate(enemyBall, EnemyBoard);
			b.transform.localPosition = Cell(i / Maxcolumns, i % Maxcolumns) * EnemyScale;
			b.GetComponent<Image>().sprite = ball_multi.Sprite(codes[i]);
		}
		string[] cells = path.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
		if (cells.Length > 0)
		{
			float half = (Maxcolumns - 1) / 2f;
			// This maps the last path cell's column to the range -1 to 1. Example: with Maxcolumns
			// 11, half is 5, so cell 27 is column 5 and gives 0, while column 10 gives 1.
			multi_controller.current.EnemyAction((int.Parse(cells[cells.Length - 1]) % Maxcolumns - half) / half);
		}
	}

	public void DownEnemyMap(int rows)
	{
		// The board moves down from the top position recorded in Awake, by rows cells at the
		// scaled height.
		EnemyBoard.localPosition = new Vector3(EnemyBoard.localPosition.x, enemyTop - rows * sizeY * EnemyScale);
	}

	public void ResetMap()
	{
		multi_controller mc = multi_controller.current;
		foreach (Transform parent in new[] {fixedBalls, EnemyBoard, mc.box1, mc.box2, mc.box3})
		{
			foreach (Transform t in parent)
				Destroy(t.gameObject);
		}
		// Destroy takes effect only at the end of the frame, so Busy is cleared here to free the
		// boxes at once.
		mc.box1.GetComponent<Square>().Busy = mc.box2.GetComponent<Square>().Busy = mc.box3.GetComponent<Square>().Busy = null;
		enemyCodes.Clear();
		DownEnemyMap(0);
	}
}
