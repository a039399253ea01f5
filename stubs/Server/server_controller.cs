// Stand-in for the online game server (a game's server is not rebuilt): it answers in-process, as a bot
// opponent whose profile is in its fields. During play the bot takes a turn every 5 s on its own copy of
// the board: it takes the lowest ball of a random column off it and sends its board, next ball and a path
// ending at that cell, as an opponent's move; once its board is empty it has won (the player's loss).
// The host may turn off Online (no connection; a lost one is reported) and FindOpponent (no opponent
// joins); both hold across loads of the match scene until the host's reset.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class server_controller : MonoBehaviour
{
	public static server_controller instance;
	/// <summary>Host side: the rows of the board that the next match starts from (none: random rows).</summary>
	public static readonly List<string> HostRows = new List<string>();
	public static bool Online = true;
	public static bool FindOpponent = true;
	public string BotName, BotFaceId = "0";
	public int BotLevel, BotCoins, BotChar, BotSkin;
	/// <summary>What the player last sent: the board, the next ball and the shot's path; and the warning.</summary>
	public string LastMap, LastPath;
	public int LastNextBall;
	public bool PreOver;
	bool connected, inMatch;
	int table, step, chat;
	List<int> botBoard;

	static server_controller()
	{
		Host.OnReset += HostRows.Clear;
		Host.OnReset += () => Online = FindOpponent = true;
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Login();
	}

	void Update()
	{
		if (connected && !Online)
		{
			connected = false;
			CancelInvoke();
			multi_controller.current.connectFail();
		}
	}

	public void Login()
	{
		if (!Online)
			return;
		connected = true;
		multi_controller.current.OffLoading();
	}

	public void SendLoginPacket()
	{
		Login();
	}

	public void JoinGame(int table)
	{
		this.table = table;
		if (connected && FindOpponent)
			Invoke("Joined", 1);
	}

	void Joined()
	{
		multi_controller.current.JoinGame(BotName, BotLevel, BotCoins, BotFaceId, BotChar, BotSkin);
	}

	public void Ready()
	{
		string board = string.Join("\r\n", HostRows);
		for (int r = 0; HostRows.Count == 0 && r < 6; r++)
		{
			for (int c = 0; c < CreateMap.Instance.Maxcolumns; c++)
				board += (c > 0 ? " " : r > 0 ? "\r\n" : "") + Random.Range(1, 4);
		}
		inMatch = true;
		PreOver = false;
		step = 0;
		multi_controller.current.StartGame(board);
		multi_controller.current.ReloadEnemyMap(board, 1, "");
		CancelInvoke("Tick");
		InvokeRepeating("Tick", 10, 10);
		botBoard = board.Split(new[] {' ', '\r', '\n'}, System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
		CancelInvoke("Turn");
		InvokeRepeating("Turn", 5, 5);
	}

	/// <summary>Every 5 s of play the bot takes the lowest ball of a random column off its board.</summary>
	void Turn()
	{
		if (multi_controller.current.GameStatus != GameState.Playing)
			return;
		int cols = CreateMap.Instance.Maxcolumns;
		List<int> lowest = new List<int>();
		for (int i = botBoard.Count - 1; i >= 0; i--)
		{
			if (botBoard[i] > 0 && !lowest.Exists(l => l % cols == i % cols))
				lowest.Add(i);
		}
		int taken = lowest[Random.Range(0, lowest.Count)];
		botBoard[taken] = 0;
		string map = "";
		for (int i = 0; i < botBoard.Count; i++)
			map += botBoard[i] + (i == botBoard.Count - 1 ? "" : (i + 1) % cols == 0 ? "\r\n" : " ");
		multi_controller.current.ReloadEnemyMap(map, Random.Range(1, 4), "" + taken);
		if (!botBoard.Exists(b => b > 0))
			BotWin();
	}

	/// <summary>Every 10 s of play the boards step down one more row.</summary>
	void Tick()
	{
		if (multi_controller.current.GameStatus == GameState.Playing)
			multi_controller.current.DownMap(++step);
	}

	public void SendMapData(string map, int nextBall, string path)
	{
		LastMap = map;
		LastNextBall = nextBall;
		LastPath = path;
	}

	public void EnemyPreOver()
	{
		PreOver = true;
	}

	public void SendChat(int id)
	{
		chat = id;
		Invoke("Answer", 1);
	}

	void Answer()
	{
		multi_controller.current.ReciveChat(chat);
	}

	public void EndGame(bool win)
	{
		if (!inMatch)
			return;
		inMatch = false;
		CancelInvoke("Tick");
		CancelInvoke("Turn");
		multi_controller.current.EndGame(win);
	}

	public void BotWin()
	{
		EndGame(false);
	}

	public void Replay()
	{
		JoinGame(table);
	}

	public void ExitGame()
	{
		Invoke("Exited", 0.5f);
	}

	void Exited()
	{
		multi_controller.current.ExitCallBack();
	}
}
