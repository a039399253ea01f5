// Stand-in for the online game server (a game's server is not rebuilt): it answers in-process, as a bot
// opponent whose profile is in its fields.
using System.Collections.Generic;
using UnityEngine;

public class server_controller : MonoBehaviour
{
	public static server_controller instance;
	/// <summary>Host side: the rows of the board that the next match starts from (none: random rows).</summary>
	public static readonly List<string> HostRows = new List<string>();

	void Awake()
	{
		instance = this;
	}

	public void Login() { }
	public void SendLoginPacket() { }
	public void JoinGame(int table) { }
	public void Ready() { }
	public void SendMapData(string map, int nextBall, string path) { }
	public void EnemyPreOver() { }
	public void SendChat(int id) { }
	public void EndGame(bool win) { }
	public void BotWin() { }
	public void Replay() { }
	public void ExitGame() { }
}
