using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A ball of the online match: on the board, falling, or in the catapult until it is shot.
/// On the board its siblings under fixedBalls keep the live balls first: a fixed ball goes first, a
/// popped one last (it stays a child, hidden) and a falling one leaves, so the first child is
/// destroyed only once the board is cleared.
/// </summary>
public class ball_multi : MonoBehaviour
{
	public int mainColor;
	public bool Destroyed;
	public bool falling;
	public List<GameObject> nearBalls = new List<GameObject>();
	const float speed = 20f;
	Square cell;
	string aimTurn;

	public static Sprite Sprite(int code)
	{
		return Resources.Load<Sprite>("ball_" + (BallColor)code);
	}

	public void initball(BallColor color)
	{
		mainColor = (int)color;
		tag = color.ToString();
		GetComponent<Image>().sprite = Sprite(mainColor);
	}

	public void Fix(Square c)
	{
		cell = c;
		c.Busy = gameObject;
		gameObject.layer = 9;
		transform.SetParent(CreateMap.Instance.fixedBalls);
		transform.SetAsFirstSibling();
		transform.position = c.transform.position;
	}

	bool Live()
	{
		return gameObject.layer == 9 && !Destroyed;
	}

	/// <summary>The live board balls that touch this one, itself included.</summary>
	public void connectNearBalls()
	{
		nearBalls.Clear();
		foreach (Transform t in transform.parent)
		{
			if (t.GetComponent<ball_multi>().Live() && Vector2.Distance(t.position, transform.position) < CreateMap.Instance.sizeX * 1.2f)
				nearBalls.Add(t.gameObject);
		}
	}

	/// <summary>Whether a live board ball touches this one.</summary>
	bool Touches()
	{
		foreach (Transform t in CreateMap.Instance.fixedBalls)
		{
			if (t.GetComponent<ball_multi>().Live() && Vector2.Distance(t.position, transform.position) < CreateMap.Instance.sizeX)
				return true;
		}
		return false;
	}

	void Walk(ArrayList group, bool sameColor)
	{
		group.Add(gameObject);
		foreach (GameObject o in nearBalls)
		{
			ball_multi b = o.GetComponent<ball_multi>();
			if (!group.Contains(o) && (!sameColor || b.mainColor == mainColor))
				b.Walk(group, sameColor);
		}
	}

	public void checkNearestBall(ArrayList b)
	{
		ArrayList group = new ArrayList();
		Walk(group, false);
		bool hung = false;
		foreach (GameObject o in group)
		{
			multi_controller.current.controlArray.Add(o);
			hung |= o.transform.localPosition.y > -CreateMap.Instance.sizeY / 2;
		}
		if (!hung)
			b.AddRange(group);
	}

	void Remove()
	{
		Destroyed = true;
		gameObject.layer = 0;
		if (cell && cell.Busy == gameObject)
			cell.Busy = null;
		transform.SetAsLastSibling();
	}

	public void growUp()
	{
		Remove();
		multi_controller.current.explode(transform.position, false);
		gameObject.SetActive(false);
	}

	public void StartFall(bool alt)
	{
		if (cell && cell.Busy == gameObject)
			cell.Busy = null;
		transform.SetParent(CreateMap.Instance.transform);
		StartCoroutine(Fall(alt ? 4f : 0f));
	}

	IEnumerator Fall(float velocity)
	{
		while (transform.position.y > -6)
		{
			velocity -= 30 * Time.deltaTime;
			transform.position += new Vector3(0, velocity * Time.deltaTime);
			yield return null;
		}
		Destroyed = true;
		Destroy(gameObject);
	}

	void Update()
	{
		multi_controller mc = multi_controller.current;
		if (!mc.ballInHand || mc.GameStatus != GameState.Playing || mc.box1.GetComponent<Square>().Busy != gameObject)
			return;
		// The same aim area as line_hind's guide.
		Vector3 aim = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (aim.y - 0.7f < transform.position.y || aim.y > 1.5f || aim.x < -2f)
			return;
		// While aiming, the character turns toward the aim, set only when the side changes.
		float side = ((Vector2)(aim - transform.position)).normalized.x;
		string turn = side < -0.5f ? "turn_left" : side > 0.5f ? "turn_right" : "turn_center";
		if (Input.GetMouseButton(0) && turn != aimTurn)
		{
			mc.CharAction(turn);
			aimTurn = turn;
		}
		if (!Input.GetMouseButtonUp(0))
			return;
		mc.ballInHand = false;
		StartCoroutine(Fly((Vector2[])line_hind.waypoints.Clone()));
	}

	IEnumerator Fly(Vector2[] way)
	{
		multi_controller mc = multi_controller.current;
		CreateMap map = CreateMap.Instance;
		float side = (way[1] - way[0]).normalized.x;
		mc.CharAction(side < -0.5f ? "force_left" : side > 0.5f ? "force_right" : "force_center");
		for (int i = 1; i < 3 && (i == 1 || way[2] != way[1]); i++)
		{
			while ((Vector2)transform.position != way[i] && transform.position.y < map.Mesh.position.y)
			{
				transform.position = Vector2.MoveTowards(transform.position, way[i], speed * Time.deltaTime);
				yield return null;
			}
			mc.posiToint(transform.position - map.Mesh.position);
			if (transform.position.y >= map.Mesh.position.y)
				break;
		}
		// A wall shot whose guide meets no ball ends on the far wall: the ball flies on, bouncing
		// between the two walls, until it touches a live ball or reaches the top row.
		Vector2 dir = (way[2] - way[1]).normalized;
		float left = Mathf.Min(way[1].x, way[2].x), right = Mathf.Max(way[1].x, way[2].x);
		while (way[2] != way[1] && transform.position.y < map.Mesh.position.y && !Touches())
		{
			Vector2 to = (Vector2)transform.position + dir * speed * Time.deltaTime;
			if (to.x < left || to.x > right)
			{
				to.x = 2 * (to.x < left ? left : right) - to.x;
				dir.x = -dir.x;
			}
			transform.position = to;
			yield return null;
		}
		Square nearest = null;
		for (int r = 0; r < map.Maxrows + map.ExtraLine; r++)
		{
			for (int c = 0; c < map.Maxcolumns; c++)
			{
				Square s = map.GetSquare(r, c).GetComponent<Square>();
				if (!s.Busy && (!nearest || Vector2.Distance(s.transform.position, transform.position) < Vector2.Distance(nearest.transform.position, transform.position)))
					nearest = s;
			}
		}
		Fix(nearest);
		mc.connectNearBallsGlobal();
		ArrayList group = new ArrayList();
		Walk(group, true);
		map.Load(mc.box1, mc.box2.GetComponent<Square>().Busy);
		map.Load(mc.box2, mc.createFirstBall(mc.box2.position));
		mc.ballInHand = true;
		if (group.Count >= 3)
		{
			// Off the board at once, though they pop one a frame: the alone-ball check and the board
			// sent next must not count them.
			foreach (GameObject o in group)
				o.GetComponent<ball_multi>().Remove();
			mc.DestroyBall(group);
			mc.delayDestroyAloneBall();
		}
		else
		{
			mc.SendMap();
		}
	}
}
