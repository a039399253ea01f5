/*
 * Runs one online match of a ball-shooting puzzle: it loads the player's and opponent's details,
 * builds the board from a map the server sends, and keeps the local board, warnings and result in
 * step with server_controller. PlayMulti asks to join. GameReady fills in the opponent and sends
 * ready. StartGame parses the map and, five seconds later, InitGame and countdown begin play.
 * After each shot, delayDestroyAloneBall drops unsupported balls, sends the board and checks for a
 * win. DownMap lowers the board, and CheckDownMap can start a seven-second countdown to GameOver;
 * EndGame pays out and then resets for a replay or exit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using Spine.Unity;
using GameSparks.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class multi_controller : MonoBehaviour
{
	/// <summary>
	/// Set in Start; other scripts reach this controller through it, so calls made before Start
	/// runs find no instance.
	/// </summary>
	public static multi_controller current;
	public CreateMap CreateBall;
	/// <summary>
	/// Board text rebuilt from empty on every SendMap call.
	/// </summary>
	private string DataString;
	public GameObject MainGame;
	public GameObject Menu;
	public GameObject Finding;
	public GameObject VS;
	public int pullNextBall;
	public int countOfPreparedToDestroy;
	public Transform fixedBalls;
	public Transform Mesh;
	public GameObject TopBorder;
	public char_action Character;
	public char_action Enemy;
	public Emotion Emotion;
	public	Hashtable animTable = new Hashtable();
	public GameObject Explode_prefab;
	public GameObject EExplode_prefab;
	public Transform CanvasEffec;
	/// <summary>
	/// Colours handed out by createFirstBall; once the queue is empty, Dequeue throws and a random
	/// colour is used instead.
	/// </summary>
	public Queue<int> StackNextBall = new Queue<int>();
	/// <summary>
	/// Cleared at the start of each unsupported-ball scan and checked with findInArray during it.
	/// </summary>
	public	ArrayList controlArray = new ArrayList();
	/// <summary>
	/// Local y target the board moves to on the last DownMap call.
	/// </summary>
	public	float MapPosition;
	private bool _preOver;
	public GameState GameStatus;
	public GameObject PanelEndgame;
	public	bool ballInHand;
	public GameObject Replaying;
	public GameObject btn_replay;
	public GameObject btn_exit;
	public GameObject PopUpdate;
	public GameObject PopNetwork;
	public GameObject PopLoseConnect;
	public GameObject PopComming;
	public GameObject PopAlert;
	public GameObject PopupTimeOut;
	public GameObject ReadyGo;
	public GameObject PreEndGamePanel;
	public GameStatus MyGameSTT;
	public GameStatus EnemyGameSTT;
	public GameObject TopBarie;
	public GameObject Meshes;
	/// <summary>
	/// Becomes true once the board reaches local y 430 or lower; it then blocks DownMap and turns
	/// on the colour refresh for the queued balls.
	/// </summary>
	private bool StopDown;
	public GameObject PopBetsCoins;
	public TextMeshProUGUI GuestLevel;
	public TextMeshProUGUI MyLevel;
	public Image[] MyAvt;
	public Image[] GuestAvt;
	public Text[] GuestName;
	public Text[] MyName;
	public Text EnameSearch;
	public GameObject EffectCoinsW, EffectCoinsL;
	public	int NextBallColor, firstColor;
	public bool InTable;
	/// <summary>
	/// Gems shown by the coin effect; InitGame seeds it with the total from before the stake is
	/// taken.
	/// </summary>
	public  int NumbGemsEffect;
	public	Transform box1, box2, box3;
	public Sprite DefaultAvt;
	private int numMatch;
	private bool chatActive;
	/// <summary>
	/// Makes GetMyInfo look up the profile only once per instance.
	/// </summary>
	private bool InfoDone = true;
	/// <summary>
	/// Row id from the previous DownMap, used to time the next move by how far the board travels.
	/// </summary>
	private int oldID;
	public	AvtLoading avtLoading;
	/// <summary>
	/// Cell indices added by posiToint, sent as one comma-separated string by SendMap and then
	/// cleared.
	/// </summary>
	public List<int> PathofBall;
	public Transform Canvas;
	public GameObject panelloading;
	public bool EnemyPreOver;
	/// <summary>
	/// Opponent board as a flat row-major list of colour numbers, filled by ReloadEnemyMap.
	/// </summary>
	private List<int> EnemyMap = new List<int>();
	private int idChar = 0;
	private int idSkin = 0;
	private List<int> EnemyPathBall = new List<int>();
	public int[] betoftable;
	/// <summary>
	/// Stake of the chosen table: set in PlayMulti, then used for the deduction, the payout, the
	/// coin effect and the replay check.
	/// </summary>
	private int Betcoins;
	public Text EffectPlus;
	/// <summary>
	/// Keys 0 to Count-1 map to the distinct colours still on the board, so a random key in that
	/// range always finds a present colour.
	/// </summary>
	public Dictionary<int, BallColor> colorsDict = new Dictionary<int, BallColor>();

	/// <summary>
	/// Setting true starts the countdown to GameOver; setting false does not cancel it, so callers
	/// pair it with StopCountOver.
	/// </summary>
	public bool PreOver
	{
		get { return _preOver; }
		set
		{
			_preOver = value;
			if (_preOver)
			{
				CountToOver();
			}
		}
	}

	void Start()
	{
		current = this;
		CheckGame();
		numMatch = 0;
	}

	/// <summary>
	/// The network popup fires after 10 seconds unless OffLoading cancels it first; the game stays
	/// blocked until countdown sets Playing.
	/// </summary>
	void CheckGame()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Invoke("ShowPopNetwork", 10);
		if (CC_Remote.current.CommingSoon)
		{
			PopComming.SetActive(true);
			OffLoading();
		}
		GameStatus = GameState.BlockedGame;
		GetMyInfo();
	}

	public void AlertPop(string alert)
	{
		PopAlert.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = alert;
		PopAlert.SetActive(true);
	}



	public void GoMainMenu()
	{
		game_controller.current.LoadScene("menu");
	}

	public void UpdateNewVerion()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
		game_controller.current.LoadScene("menu");
	}

	/// <summary>
	/// An empty queue makes Dequeue throw InvalidOperationException, so the catch picks a colour
	/// from 1 to 3, because Random.Range with ints excludes its upper bound.
	/// </summary>
	public GameObject createFirstBall(Vector3 vector3)
	{
		try
		{
			return CreateBall.createBall(vector3, (BallColor)StackNextBall.Dequeue(), true, StopDown);
		}
		catch
		{
			return CreateBall.createBall(vector3, (BallColor)UnityEngine.Random.Range(1, 4), true, StopDown);
		}
	}

	/// <summary>
	/// Runs from StartGame's five-second Invoke. NumbGemsEffect takes the total before the stake is
	/// removed: with 500 gems and a stake of 100, the effect starts at 500 while the stored total
	/// drops to 400.
	/// </summary>
	public void InitGame()
	{
		CreateBall.InitMap();
		NumbGemsEffect = game_controller.current.Gems;
		game_controller.current.Gems = game_controller.current.Gems - Betcoins;
		current.InTable = true;
		Emotion.CharId = idChar;
		Enemy.CharId = idChar;
		Enemy.SkinId = idSkin;
		VS.SetActive(true);
		Finding.SetActive(false);
		StopDown = false;
		PanelEndgame.SetActive(false);
		EffectCoinsW.SetActive(false);
		EffectCoinsL.SetActive(false);
		StartCoroutine(countdown());
	}


	/// <summary>
	/// The VS screen shows for 3 seconds, the ready sound plays 2 seconds later, and Playing starts
	/// 1 second after that. Resetting PreOver and calling StopCountOver clears any warning left
	/// over from a previous round.
	/// </summary>
	IEnumerator countdown()
	{
		yield return new WaitForSeconds(3);
		SoundBase.Instance.playmusic();
		VS.SetActive(false);
		Menu.SetActive(false);
		MainGame.SetActive(true);
		yield return new WaitForSeconds(2);
		if (game_controller.current.sound)
		{
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.ready);
		}
		ReadyGo.SetActive(true);
		yield return new WaitForSeconds(1);
		GameStatus = GameState.Playing;
		chatActive = true;
		PreOver = false;
		StopCountOver();
	}


	public void delayDestroyAloneBall()
	{
		StartCoroutine(destroyaloneball());
	}

	/// <summary>
	/// Starts one frame later, then rebuilds every ball's neighbour list before scanning. Layer 9
	/// marks balls still on the board, and StartFall moves dropped balls off it. Only balls with 1
	/// to 6 neighbours are checked, and each group that drops pauses the scan for 0.05 seconds.
	/// </summary>
	IEnumerator destroyaloneball()
	{
		yield return new WaitForEndOfFrame();
		connectNearBallsGlobal();
		controlArray.Clear();
		foreach (Transform tran in fixedBalls)
		{
			if (tran.gameObject != null && tran.gameObject.layer == 9 && !tran.GetComponent<ball_multi>().Destroyed && !findInArray(controlArray, tran.gameObject) &&
			    tran.GetComponent<ball_multi>().nearBalls.Count < 7 && tran.GetComponent<ball_multi>().nearBalls.Count > 0)
			{
				ArrayList aloneball = new ArrayList();
				tran.GetComponent<ball_multi>().checkNearestBall(aloneball);
				if (aloneball.Count > 0)
				{
					yield return new WaitForSeconds(0.05f);
					StartFall(aloneball);
				}
			}
		}
		// Sent after the drops start, so SendMap, which writes falling balls as 0, reports the
		// board without them.
		SendMap();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		// The match counts as won once the first child under fixedBalls is destroyed.
		if (fixedBalls.GetChild(0).GetComponent<ball_multi>().Destroyed)
		{
			GameWin();
		}
		// The warning clears only when the lowest ball is more than 0.3 above the status marker; a
		// ball at marker y plus 0.2 keeps it on.
		if (PreOver)
		{
			if (GetMinPosi() > MyGameSTT.transform.position.y+0.3f){
				PreOver = false;
				StopCountOver();
				MyGameSTT.SetNormal();
			}
		} 
		
		// GetColorsInGame runs only while StopDown is true, because the && skips it otherwise.
		if (StopDown && GetColorsInGame()){
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			SetColorsForNewBall();
		}
	}

	/// <summary>
	/// Rebuilds colorsDict from balls on layer 9 whose tag parses as a BallColor of 6 or below. It
	/// returns true only when the number of distinct colours changed: 4 before and 3 after gives
	/// true. Enum.Parse throws if a tag is not a BallColor name.
	/// </summary>
	private bool GetColorsInGame(){
		int i = 0;
		int oldcl = colorsDict.Count;
		colorsDict.Clear();
		foreach(Transform tr in fixedBalls){
			if(tr.gameObject.layer == 9){
				BallColor cl = (BallColor)Enum.Parse(typeof(BallColor),tr.tag);
				if(!colorsDict.ContainsValue(cl) && (int)cl <= 6){
					colorsDict.Add(i,cl);
					i++;
				}
					
			}
		}
		if(oldcl == colorsDict.Count){
			return false;
		} else{
			return true;
		}
	}

	/// <summary>
	/// Each of the three boxes that holds a ball is recoloured only if its colour is gone from the
	/// board, with a random key from 0 to Count-1 choosing the new one.
	/// </summary>
	private void SetColorsForNewBall(){
		if(box1.GetComponent<Square>().Busy != null && colorsDict.Count > 0 ){
			var box1Ball = box1.GetComponent<Square>().Busy;
			BallColor randomcl = (BallColor) box1Ball.GetComponent<ball_multi>().mainColor;
			if(!colorsDict.ContainsValue(randomcl)){
				int randompos = UnityEngine.Random.Range(0,colorsDict.Count);
				randomcl = colorsDict[randompos];
				box1Ball.GetComponent<ball_multi>().initball(randomcl);
			}
		}

		if(box2.GetComponent<Square>().Busy != null && colorsDict.Count > 0){
			var box2Ball = box2.GetComponent<Square>().Busy;
			BallColor randomcl = (BallColor) box2Ball.GetComponent<ball_multi>().mainColor;
			if(!colorsDict.ContainsValue(randomcl)){
				int randompos = UnityEngine.Random.Range(0,colorsDict.Count);
				randomcl = colorsDict[randompos];
				box2Ball.GetComponent<ball_multi>().initball(randomcl);
			}
				
		}

		if(box3.GetComponent<Square>().Busy != null && colorsDict.Count > 0){
			var box3Ball = box3.GetComponent<Square>().Busy;
			BallColor randomcl = (BallColor) box3Ball.GetComponent<ball_multi>().mainColor;
			if(!colorsDict.ContainsValue(randomcl)){
				int randompos = UnityEngine.Random.Range(0,colorsDict.Count);
				randomcl = colorsDict[randompos];
				box3Ball.GetComponent<ball_multi>().initball(randomcl);
			}
				
		}
	}

	private void preOverSound(){
		if(game_controller.current.sound){
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.warninglop); 
		}
	}

	/// <summary>
	/// Every object moves to layer 0, so later scans and GetMinPosi skip it. In groups of 10 or
	/// more, the odd positions pass true: 12 balls give true at 1, 3, 5, 7, 9 and 11.
	/// </summary>
	public void StartFall(ArrayList b)
	{
		int i = 0;
		foreach (GameObject obj in b)
		{
			obj.layer = 0;
			if (!obj.GetComponent<ball_multi>().Destroyed && !obj.GetComponent<ball_multi>().falling)
			{
				obj.GetComponent<ball_multi>().falling = true;
				if(b.Count >= 10 && i % 2 == 1)
				{
					obj.GetComponent<ball_multi>().StartFall(true);
				} else
				{
					obj.GetComponent<ball_multi>().StartFall(false);
				}
			}
			i++;
		}
	}

	/// <summary>
	/// Compares by reference, one element at a time.
	/// </summary>
	public bool findInArray(ArrayList b, GameObject destObj)
	{
		foreach (GameObject tempObj in b)
		{
			if (tempObj == destObj)
			{
				return true;
			}
		}
		return false;
	}

	public void connectNearBallsGlobal()
	{
		foreach (Transform tran in fixedBalls)
		{
			tran.GetComponent<ball_multi>().connectNearBalls();
		}
	}
	/// <summary>
	/// Angles below -0.5 play the left animation, angles above 0.5 the right one, and all others
	/// the centre one. The animation names come from Character but play on Enemy's state.
	/// </summary>
	public void EnemyAction(float angle)
	{
		if (angle < -0.5)
		{
			Enemy.spineAnimationState.SetAnimation(0, Character.Force_Left, false);
			Enemy.spineAnimationState.AddAnimation(0, Character.Idle_Left, true, 0f);
		} else if (angle > 0.5)
		{
			Enemy.spineAnimationState.SetAnimation(0, Character.Force_Right, false);
			Enemy.spineAnimationState.AddAnimation(0, Character.Idle_Right, true, 0f);
		} else
		{
			Enemy.spineAnimationState.SetAnimation(0, Character.Force_Center, false);
			Enemy.spineAnimationState.AddAnimation(0, Character.Idle_Center, true, 0f);
		}
	}

	/// <summary>
	/// While PreOver is set, the W variants play. Force actions play once and then queue the
	/// matching idle loop, and an unknown action changes nothing.
	/// </summary>
	public void CharAction(string action)
	{
		switch (action)
		{
			case "turn_center":
				if (PreOver)
				{
					Character.spineAnimationState.SetAnimation(0, Character.Idle_CenterW, true);
				} else
				{
					Character.spineAnimationState.SetAnimation(0, Character.Idle_Center, true);
				}
				break;
			case "turn_left":
				if (PreOver)
				{
					Character.spineAnimationState.SetAnimation(0, Character.Idle_LeftW, true);
				} else
				{
					Character.spineAnimationState.SetAnimation(0, Character.Idle_Left, true);
				}
				break;
			case "turn_right":
				if (PreOver)
				{
					Character.spineAnimationState.SetAnimation(0, Character.Idle_RightW, true);
				} else
				{
					Character.spineAnimationState.SetAnimation(0, Character.Idle_Right, true);
				}
				break;
			case "force_center":
				if (PreOver)
				{
					Character.spineAnimationState.SetAnimation(0, Character.Force_CenterW, false);
					Character.spineAnimationState.AddAnimation(0, Character.Idle_CenterW, true, 0f);
				} else
				{
					Character.spineAnimationState.SetAnimation(0, Character.Force_Center, false);
					Character.spineAnimationState.AddAnimation(0, Character.Idle_Center, true, 0f);
				}
				break;
			case "force_left":
				if (PreOver)
				{
					Character.spineAnimationState.SetAnimation(0, Character.Force_LeftW, false);
					Character.spineAnimationState.AddAnimation(0, Character.Idle_LeftW, true, 0f);
				} else
				{
					Character.spineAnimationState.SetAnimation(0, Character.Force_Left, false);
					Character.spineAnimationState.AddAnimation(0, Character.Idle_Left, true, 0f);
				}
				break;
			case "force_right":
				if (PreOver)
				{
					Character.spineAnimationState.SetAnimation(0, Character.Force_RightW, false);
					Character.spineAnimationState.AddAnimation(0, Character.Idle_RightW, true, 0f);
				} else
				{
					Character.spineAnimationState.SetAnimation(0, Character.Force_Right, false);
					Character.spineAnimationState.AddAnimation(0, Character.Idle_Right, true, 0f);
				}
				break;
			case "Lose":
				Character.spineAnimationState.SetAnimation(0, Character.Lose, false);
				Character.spineAnimationState.AddAnimation(0, Character.Lose_loop, true, 0f);
				break;
			case "Win":
				Character.spineAnimationState.SetAnimation(0, Character.Celeb, false);
				Character.spineAnimationState.AddAnimation(0, Character.Celeb_loop, true, 0f);
				break;
		}
	}

	/// <summary>
	/// Pooled effects go back to ObjectPool after one second through DelaydestroyPop.
	/// </summary>
	public void Eexplode(Vector3 pos, float scale)
	{
		GameObject explode = ObjectPool.Spawn(EExplode_prefab);
		explode.transform.SetParent(CanvasEffec);
		explode.transform.position = pos;
		explode.transform.localScale = new Vector3(scale, scale, scale);
		explode.SetActive(true);
		StartCoroutine(DelaydestroyPop(explode));
	}

	/// <summary>
	/// Passing limitsound as true keeps the pooled effect silent.
	/// </summary>
	public void explode(Vector3 pos, bool limitsound)
	{
		GameObject explode = ObjectPool.Spawn(Explode_prefab);
		explode.transform.SetParent(CanvasEffec);
		explode.transform.position = pos;
		explode.transform.localScale = Vector3.one;
		explode.SetActive(true);
		if (game_controller.current.sound && limitsound == false)
		{
			explode.GetComponent<AudioSource>().Play();
		}
		StartCoroutine(DelaydestroyPop(explode));
	}

	IEnumerator DelaydestroyPop(GameObject obj)
	{
		yield return new WaitForSeconds(1);
		ObjectPool.Recycle(obj);
	}

	/// <summary>
	/// World y of the lowest ball on layer 9, or 100 when no such ball exists.
	/// </summary>
	public float GetMinPosi()
	{
		float minPost = 100;
		foreach (Transform tran in fixedBalls)
		{
			if(tran.gameObject.layer == 9){
				if (tran.position.y < minPost)
				{
					minPost = tran.position.y;
				}
			}

		}
		return minPost;
	}

	/// <summary>
	/// Plays one warning at once, repeats a warning every 0.65 seconds from 1.5 seconds on, and
	/// calls GameOver at 7 seconds unless StopCountOver cancels both.
	/// </summary>
	private void CountToOver()
	{
		CharAction("turn_center");
		if (game_controller.current.sound)
		{
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.Warning);
		}
		
		InvokeRepeating("preOverSound", 1.5f, 0.65f);
		Invoke("GameOver", 7);
	}

	private void StopCountOver()
	{
		CancelInvoke("preOverSound");
		CharAction("turn_center");
		CancelInvoke("GameOver");
	}

	/// <summary>
	/// The target is StartMeshPosi minus id rows. The move time is (id - oldID) * sizeY / 60, a
	/// speed of 60 units per second: with sizeY 60, going from id 2 to 3 takes 1 second. The
	/// opponent board moves first unless the opponent is in warning. When the tween ends, it calls
	/// CheckDownMap.
	/// </summary>
	public void DownMap(int id)
	{
		if (GameStatus == GameState.Playing && !StopDown)
		{
			if (!EnemyPreOver)
			{
				DownEnemyMap(id);
			}
			MapPosition = CreateMap.Instance.StartMeshPosi - id * CreateMap.Instance.sizeY;
			iTween.MoveTo(Meshes, iTween.Hash("y", MapPosition, "time", (id - oldID) * CreateMap.Instance.sizeY / 60f, "islocal", true,
				"looptype", "none", "easetype", iTween.EaseType.linear, "onComplete", "CheckDownMap", "onCompleteTarget", gameObject));
			oldID = id;
		}
	}

	/// <summary>
	/// Marks the result locally and reports a loss to the server.
	/// </summary>
	public void GameOver()
	{
		GameStatus = GameState.GameOver;
		server_controller.instance.EndGame(false);
	}

	public void GameWin()
	{
		GameStatus = GameState.Win;
		server_controller.instance.EndGame(true);
	}

	void EnablePopTimeOut()
	{
		PopupTimeOut.SetActive(true);
	}

	public void DestroyBall(ArrayList arr)
	{
		StartCoroutine(_DestroyBall(arr));
	}

	/// <summary>
	/// Null entries are skipped, and each remaining ball grows 0.01 seconds after the one before
	/// it.
	/// </summary>
	IEnumerator _DestroyBall(ArrayList arr)
	{
		foreach (GameObject obj in arr)
		{
			if (obj == null)
			{
				continue;
			}
			obj.GetComponent<ball_multi>().growUp();
			yield return new WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// Turns a local position into a cell index, row * Maxcolumns + column, with x clamped to the
	/// last column. With sizeX and sizeY of 10 and 11 columns, (34, -27) gives row 3 and column 3,
	/// so index 36. Math.Round rounds halves to even, so 2.5 becomes 2.
	/// </summary>
	public void posiToint(Vector2 Lposi)
	{
		double row = Math.Round(Math.Abs(Lposi.y / CreateMap.Instance.sizeY));
		double column = Math.Round(Math.Abs(Mathf.Clamp(Lposi.x, 0, (CreateMap.Instance.Maxcolumns - 1) * CreateMap.Instance.sizeX) / CreateMap.Instance.sizeX));
		PathofBall.Add((int)(row * CreateMap.Instance.Maxcolumns + column));
	}

	public void SetEnemyName()
	{
		EnameSearch.text = GuestName[0].text;
	}

	public void OffLoading()
	{
		panelloading.SetActive(false);
		CancelInvoke("ShowPopNetwork");
	}

	/// <summary>
	/// Cancels itself so a direct call and the timed call cannot both fire.
	/// </summary>
	public void ShowPopNetwork()
	{
		CancelInvoke("ShowPopNetwork");
		panelloading.SetActive(false);
		PopNetwork.SetActive(true);
	}

	public void VsSound()
	{
		if (game_controller.current.sound)
		{
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.Vs1);
		}
	}

	public void VsSound2()
	{
		if (game_controller.current.sound)
		{
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.VS2);
		}
	}

	public void searching()
	{
		if (game_controller.current.sound)
		{
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.Searching);
		}
	}

	public void Rate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
	}

	public void JoinGroup()
	{
		// The web group page opens only if the app link leaves the game the focus for one second.
		Application.OpenURL("fb://group/000000000000000");
		Invoke("OpenGroupPage", 1);
	}

	void OpenGroupPage()
	{
		Application.OpenURL("https://www.facebook.com/groups/000000000000000");
	}

	/// <summary>
	/// Losing focus means the app link opened, so the timed web fallback is cancelled.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		if (!focus)
		{
			CancelInvoke("OpenGroupPage");
		}
	}

	/// <summary>
	/// Does nothing unless a Facebook session is active; the share result is ignored.
	/// </summary>
	public void shareGame()
	{
		if (FB.IsLoggedIn)
		{
			FB.ShareLink
			(
				new Uri("https://play.google.com/store/apps/details?id=" + Application.identifier),
				"Panda Bubble",
				"A Great Puzzle Game By Bright Studio For Free on Mobile!",
				new Uri("http://media.example/more_game/images/panda_share.jpg"), callback: null
			);
		}
	}

	public void Showvideo(int id)
	{
		CC_Interface.Current.ShowVideoAd(id);
	}

	public void EnemySendPreOver()
	{
		server_controller.instance.EnemyPreOver();
	}

	/// <summary>
	/// Chat works only during play, and after each message it stays off for 5 seconds.
	/// </summary>
	public void SendChat(int id)
	{
		if (chatActive && GameStatus == GameState.Playing)
		{
			server_controller.instance.SendChat(id);
			chatActive = false;
			Invoke("activeChat", 5);
		}
	}

	void activeChat()
	{
		chatActive = true;
	}

	public void Login()
	{
		server_controller.instance.Login();
	}

	public void SentLogin()
	{
		server_controller.instance.SendLoginPacket();
	}

	public void BotWin()
	{
		server_controller.instance.BotWin();
	}

	/// <summary>
	/// tableId indexes betoftable. Joining needs gems at least equal to the stake, and the time-out
	/// popup appears after 10 seconds unless GameReady cancels it. GetMyInfo runs either way but
	/// does its lookups only once.
	/// </summary>
	public void PlayMulti(int tableId)
	{
		Betcoins = betoftable[tableId];
		if (game_controller.current.Gems >= Betcoins)
		{
			resetEnemyInfo();
			Finding.SetActive(true);
			server_controller.instance.JoinGame(tableId);
			Invoke("EnablePopTimeOut", 10);
		} else
		{
			PopBetsCoins.SetActive(true);
		}
		GetMyInfo();
	}

	/// <summary>
	/// Called when a DownMap tween ends. The board stops moving at local y 430 or lower. A warning
	/// starts once the lowest ball reaches the status marker, and the server is told.
	/// </summary>
	private void CheckDownMap()
	{
		if (Meshes.transform.localPosition.y <= 430)
		{
			StopDown = true;
		}
		if (!PreOver && GetMinPosi() <= MyGameSTT.transform.position.y)
		{
			MyGameSTT.SetWarning();
			PreOver = true;
			EnemySendPreOver();
		}
	}

	/// <summary>
	/// Writes each row as space-separated colour numbers, with 0 for empty, falling or unreadable
	/// cells, and ends rows with CRLF. It stops after the first row with no ball, and that row is
	/// still sent: with 3 columns, "1 0 2\r\n0 0 0\r\n". The path then goes out as comma-separated
	/// indices and is cleared.
	/// </summary>
	public void SendMap()
	{
		DataString = string.Empty;
		int count = 0;
		for (int x = 0; x < CreateBall.Maxrows + CreateBall.ExtraLine; x++)
		{
			count = 0;
			for (int y = 0; y < CreateBall.Maxcolumns; y++)
			{
				try
				{
					if (CreateBall.GetSquare(x, y).GetComponent<box_multi>().Busy && !CreateBall.GetSquare(x, y).GetComponent<box_multi>().Busy.GetComponent<ball_multi>().falling)
					{
						DataString += CreateBall.GetSquare(x, y).GetComponent<box_multi>().Busy.GetComponent<ball_multi>().mainColor;
						count++;
					} else
					{
						DataString += 0;
					}
				}
				catch
				{
					DataString += 0;
				}
				if (y < CreateBall.Maxcolumns - 1)
				{
					DataString += " ";
				}
			}
			if (x < CreateBall.Maxrows + CreateBall.ExtraLine - 1)
			{
				DataString += "\r\n";
			}
			if (count == 0)
			{
				break;
			}
		}
		string pathString = string.Empty;

		for (int i = 0; i < PathofBall.Count; i++)
		{
			if (i == PathofBall.Count - 1)
			{
				pathString += PathofBall[i];
			} else
			{
				pathString += PathofBall[i] + ",";
			}
		}
		server_controller.instance.SendMapData(DataString, NextBallColor, pathString);
		PathofBall.Clear();
	}

	/// <summary>
	/// Replays only when gems are strictly more than the stake; otherwise it leaves the table. The
	/// exit button appears 5 seconds later either way.
	/// </summary>
	public void Click_Replay()
	{
		if (game_controller.current.Gems > Betcoins)
		{
			server_controller.instance.Replay();
		} else
		{
			server_controller.instance.ExitGame();
		}
		Invoke("EnableExitBtn", 5f);
	}

	void EnableExitBtn()
	{
		btn_exit.SetActive(true);
	}

	/// <summary>
	/// With InTable false, ExitCallBack, run 3 seconds later, takes the return-to-menu path.
	/// </summary>
	public void ExitTable()
	{
		InTable = false;
		server_controller.instance.ExitGame();
		Invoke("ExitCallBack", 3);
	}

	/// <summary>
	/// EndGame uses -1 for the win emote and 0 for the lose emote. Only positive ids play a sound,
	/// indexing Chatsound. Any exception, such as an id outside Chatsound, is logged and ignored.
	/// </summary>
	public void ReciveChat(int id)
	{
		try
		{
			Debug.Log("chat " + id);
			Emotion.gameObject.SetActive(true);
			if (game_controller.current.sound && id > 0)
			{
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.Chatsound[id]);
			}
			switch (id)
			{
				case -1:
					Emotion.spineAnimationState.SetAnimation(0, Emotion.Emotion_L, false);
					break;
				case 0:
					Emotion.spineAnimationState.SetAnimation(0, Emotion.Emotion_W, false);
					break;
				case 1:
					Emotion.spineAnimationState.SetAnimation(0, Emotion.Emotion_1, false);
					break;
				case 2:
					Emotion.spineAnimationState.SetAnimation(0, Emotion.Emotion_2, false);
					break;
				case 3:
					Emotion.spineAnimationState.SetAnimation(0, Emotion.Emotion_3, false);
					break;
			}
		}
		catch
		{
			Debug.Log("Bug chat");
		}
	}

	/// <summary>
	/// A lost connection during play counts as a loss; while the game is blocked, it hides the
	/// search and shows the network popup.
	/// </summary>
	public void connectFail()
	{
		if (GameStatus == GameState.Playing)
		{
			GameOver();
			PopLoseConnect.SetActive(true);
		} else if (GameStatus == GameState.BlockedGame)
		{
			Finding.SetActive(false);
			PopNetwork.SetActive(true);
		}
	}

	void resetEnemyInfo()
	{
		EnameSearch.text = "---";
		for (int i = 0; i < GuestName.Length; i++)
		{
			GuestName[i].text = "---";
		}
		for (int i = 0; i < GuestAvt.Length; i++)
		{
			GuestAvt[i].sprite = DefaultAvt;
		}
	}

	/// <summary>
	/// Stores the opponent's character and skin for InitGame. An empty name shows "---", a faceId
	/// of "0" keeps the default avatar, and ready goes to the server after half a second.
	/// </summary>
	public void GameReady(String name, int level, int coins, string faceId, int CharId, int SkinId)
	{
		CancelInvoke("EnablePopTimeOut");
		avtLoading.StopScroll();
		idChar = CharId;
		idSkin = SkinId;
		for (int i = 0; i < GuestName.Length; i++)
		{
			if (name == string.Empty)
			{
				GuestName[i].text = "---";
			}
			else
			{
				GuestName[i].text = name;
			}
		}				
		Finding.GetComponent<AutoTogle>().ChangeEvt.Invoke();
		game_controller.current.GuestGems = coins;
		GuestLevel.text = level.ToString();

		if (faceId == "0" )
		{
			for (int i = 0; i < GuestAvt.Length; i++)
			{
				GuestAvt[i].sprite = DefaultAvt;
			}
		}
		else
		{
			StartCoroutine(GetPicture(faceId));	
		}
		SoundBase.Instance.stopmusicmenu();
		Invoke("SendReady", 0.5f);
	}

	/// <summary>
	/// Fetches the opponent's 128 by 128 profile picture; a failure is ignored, so the avatar
	/// already set stays.
	/// </summary>
	IEnumerator GetPicture(string faceid)
	{
		WWW pic = new WWW("http://graph.facebook.com/" + faceid + "/picture?g&width=128&height=128");
		yield return pic;
		try
		{
			if (pic.texture != null)
			{
				Sprite sp = Sprite.Create(pic.texture, new Rect(0.0f, 0.0f, pic.texture.width, pic.texture.height), new Vector2(0, 0));
				for (int i = 0; i < GuestAvt.Length; i++)
				{
					GuestAvt[i].sprite = sp;
				}
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Character and skin update on every call, but the name, picture and level are set only on the
	/// first call.
	/// </summary>
	void GetMyInfo()
	{
		Character.CharId = game_controller.current.CharId;
		Character.SkinId = game_controller.current.SkinId;
		if (InfoDone)
		{
				if (FB.IsLoggedIn)
				{					
					FB.API("me?fields=name", HttpMethod.GET, GetFacebookData);
					FB.API(Util.GetPictureURL(AccessToken.CurrentAccessToken.UserId, 128, 128, null), HttpMethod.GET, FuntionGetProfilePic);
				}			
			MyLevel.text = game_controller.current.get_level_active().ToString();
				InfoDone = false;
		}
	}

	/// <summary>
	/// Writes the returned name into every name label, or logs the error.
	/// </summary>
	void GetFacebookData(IGraphResult result)
	{
		if (result.Error == null)
		{
			for (int i = 0; i < MyName.Length; i++)
			{
				MyName[i].text = result.ResultDictionary["name"].ToString();
			}
		} else
		{
			Debug.Log("error load name");
		}
	}

	/// <summary>
	/// Skips missing avatar slots and gives each of the others a new sprite from the returned
	/// texture.
	/// </summary>
	void FuntionGetProfilePic(IGraphResult result)
	{
		if (result.Error == null)
		{
			for (int i = 0; i < MyAvt.Length; i++)
			{
				if (MyAvt[i]!= null)
				{
					MyAvt[i].sprite = Sprite.Create(result.Texture, new Rect(0.0f, 0.0f, result.Texture.width, result.Texture.height), new Vector2(0, 0));
				}
			}
		} else
		{
			Debug.Log("error load img");
		}
	}

	void SendReady()
	{
		server_controller.instance.Ready();
	}

	#region flow game

	public void JoinGame(String name, int level, int coins, string faceId, int CharId, int SkinId)
	{
		GameReady(name, level, coins, faceId, CharId, SkinId);
	}

	/// <summary>
	/// Splits the map on "\n" and each row on spaces. A trailing "\r" from CRLF rows still parses,
	/// because int.Parse allows trailing white space. Maxrows must be set before InitMesh, and
	/// InitGame follows 5 seconds later.
	/// </summary>
	public void StartGame(string mapText)
	{
		
		string[] all_row = mapText.Split(new[] {"\n"}, StringSplitOptions.RemoveEmptyEntries);
		CreateBall.Maxrows = all_row.Length;
		CreateBall.InitMesh();
		CreateBall.Map.Clear();
		foreach (string row in all_row)
		{
			string[] cols = row.Split(new[] {" "}, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < cols.Length; i++)
			{
				CreateBall.Map.Add(int.Parse(cols[i]));
			}
		}
		Invoke("InitGame", 5);
	}

	/// <summary>
	/// Parses the opponent board the same way as StartGame, clears the opponent warning and hands
	/// the board to CreateBall.
	/// </summary>
	public void ReloadEnemyMap(string mapText, int nextball, string path)
	{
		string[] all_row = mapText.Split(new[] {"\n"}, StringSplitOptions.RemoveEmptyEntries);
		EnemyMap.Clear();
		foreach (string row in all_row)
		{
			string[] cols = row.Split(new[] {" "}, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < cols.Length; i++)
			{
				EnemyMap.Add(int.Parse(cols[i]));
			}
		}
		EnemyGameSTT.SetNormal();
		CreateBall.ReLoadEnemyMap(EnemyMap, nextball, path);
	}

	void DownEnemyMap(int id)
	{
		CreateBall.DownEnemyMap(id);
	}


	/// <summary>
	/// Cancels any pending countdown first. A win adds 2 * stake - 2 * stake * Bettax / 100 in
	/// integer maths: with a stake of 100 and a tax of 10, that adds 180, the stake back plus 80.
	/// </summary>
	public void EndGame(bool stt)
	{
		SoundBase.Instance.stopmusic();
		CancelInvoke("preOverSound");
		CancelInvoke("GameOver");
		MyGameSTT.SetNormal();
		EnemyGameSTT.SetNormal();
		numMatch++;
		if (stt)
		{
			ReciveChat(-1);
			GameStatus = GameState.Win;
			CharAction("Win");
			if (game_controller.current.sound)
			{
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.Panda_celeb);
			}
			game_controller.current.AddGems(2 * Betcoins - 2 * Betcoins * CC_Remote.current.Bettax / 100);
			PreEndGamePanel.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "You Win";
			PreEndGamePanel.SetActive(true);
		} else
		{
			ReciveChat(0);
			GameStatus = GameState.GameOver;
			CharAction("Lose");
			if (game_controller.current.sound)
			{
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.Panda_lose);
			}
			PreEndGamePanel.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "You Lose";
			PreEndGamePanel.SetActive(true);
		}
		StartCoroutine(ShowPanelEndGame(stt));

			StartCoroutine(effectCoins(stt));			
	}

	/// <summary>
	/// After 3 seconds, an interstitial shows once numMatch reaches a nonzero threshold, unless ads
	/// were removed. The board, flags and state then reset so the table can replay.
	/// </summary>
	IEnumerator ShowPanelEndGame(bool stt)
	{
		yield return new WaitForSeconds(3);
		if (numMatch >= CC_Remote.current.numb_Multi_ShowAd && CC_Remote.current.numb_Multi_ShowAd != 0 && PlayerPrefs.GetInt("remove_ads") != 1)
		{
			numMatch = 0;
			CC_Ad.Current.ShowInterstitialAds();
		}
		if (stt)
		{
			PanelEndgame.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
			PanelEndgame.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
			if (game_controller.current.sound)
			{
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.win_pop);
			}
			
		} else
		{
			PanelEndgame.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
			PanelEndgame.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
			if (game_controller.current.sound)
			{
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.gameOver_pop);
			}
		}

		CreateBall.ResetMap();
		PanelEndgame.SetActive(true);
		PreEndGamePanel.SetActive(false);
		MainGame.SetActive(false);
		ballInHand = false;
		StopDown = false;
		GameStatus = GameState.BlockedGame;
		PreOver = false;
		CharAction("turn_center");
	}

	/// <summary>
	/// After 5 seconds, the same sums as the payout are shown: with a stake of 100 and a tax of 10,
	/// a win shows +80, a loss shows -100, and the opponent's gems move the other way.
	/// </summary>
	IEnumerator effectCoins(bool stt)
	{
		yield return new WaitForSeconds(5);
		if (stt)
		{
			if (game_controller.current.sound)
			{
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click_ok);
			}
			EffectPlus.text = "+" + (Betcoins - 2 * Betcoins * CC_Remote.current.Bettax / 100);
			EffectCoinsW.SetActive(true);
			game_controller.current.GuestGems -= Betcoins;
			NumbGemsEffect += Betcoins - 2 * Betcoins * CC_Remote.current.Bettax / 100;
			
		} else
		{
			if (game_controller.current.sound)
			{
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click_ok);
			}
			EffectPlus.text = "-" + Betcoins;
			EffectCoinsL.SetActive(true);
			game_controller.current.GuestGems += Betcoins;
			NumbGemsEffect -= Betcoins;
		}
	}

	/// <summary>
	/// If the player is still at the table, only the exit button remains; otherwise the menu
	/// returns 2 seconds later.
	/// </summary>
	public void ExitCallBack()
	{
		if (InTable)
		{
			btn_replay.SetActive(false);
			Replaying.SetActive(false);
			btn_exit.SetActive(true);
		} else
		{
			CancelInvoke("ExitCallBack");
			Invoke("delayExit", 2);
		}
	}

	void delayExit()
	{
		PanelEndgame.SetActive(false);
		Menu.SetActive(true);
		MainGame.SetActive(false);
		Finding.SetActive(false);
	}

	#endregion
}
