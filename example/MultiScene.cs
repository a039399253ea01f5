// The "multi_game" scene's objects.
// Board geometry in world units (1 unit = 192 px at 1080x1920, the screen centre is 0,0): 10 columns of
// 0.5, rows 0.44 apart, the top row at y 3 from x -2.375, walls at x +-2.65, the shooter at (0, -3.6) and
// the danger line at y -2. The mesh hangs from an anchor so that its local y counts down from 431.9 by a
// row a step: it stops at 430 or below (multi_controller.CheckDownMap), after 5 steps.
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// multi_controller and CreateMap are wired to each other, share the mesh and fixedBalls
	/// transforms, and every panel other than Menu and panelloading starts hidden.
	/// </summary>
	static void BuildMulti()
	{
		Persistent();

		multi_controller mc = Obj("multi_controller").AddComponent<multi_controller>();
		// The bet table offers 20, 50 and 100.
		mc.betoftable = new[] { 20, 50, 100 };
		mc.PathofBall = new System.Collections.Generic.List<int>();
		mc.DefaultAvt = Resources.Load<Sprite>("avatar_default");
		CreateMap map = Obj("CreateMap").AddComponent<CreateMap>();
		mc.CreateBall = map;
		map.sizeX = 0.5f;
		map.sizeY = 0.44f;
		map.Maxcolumns = 10;
		map.ExtraLine = 3;
		map.StartMeshPosi = 431.9f;

		Transform canvas = UI("Canvas").transform;
		mc.Menu = UI("Menu", canvas);
		Transform shopcoin = UI("shopcoin", mc.Menu.transform).transform;

		mc.Finding = UI("Finding", canvas, false);
		mc.avtLoading = UI("avtLoading", mc.Finding.transform).AddComponent<AvtLoading>();
		mc.avtLoading.content = Rect("content", mc.avtLoading.transform);
		for (int i = 0; i < 4; i++)
			Img("avatar" + i, mc.avtLoading.content).sprite = Resources.Load<Sprite>("avatar_" + i);
		mc.Finding.AddComponent<AutoTogle>().ChangeEvt.AddListener(mc.SetEnemyName);
		mc.EnameSearch = Label("EnameSearch", mc.Finding.transform, "---");

		mc.VS = UI("VS", canvas, false);
		mc.MyLevel = Tmp("MyLevel", mc.VS.transform);
		mc.GuestLevel = Tmp("GuestLevel", mc.VS.transform);

		mc.MainGame = UI("MainGame", canvas, false);
		Transform game = mc.MainGame.transform;
		mc.MyName = new[] { Label("MyName_vs", mc.VS.transform, "You"), Label("MyName_game", game, "You") };
		mc.GuestName = new[] { Label("GuestName_vs", mc.VS.transform), Label("GuestName_game", game) };
		mc.MyAvt = new[] { Img("MyAvt_vs", mc.VS.transform), Img("MyAvt_game", game) };
		mc.GuestAvt = new[] { Img("GuestAvt_search", mc.Finding.transform), Img("GuestAvt_vs", mc.VS.transform), Img("GuestAvt_game", game) };

		Transform anchor = Obj("BoardAnchor", game).transform;
		// The anchor's local y is 3 - 431.9 = -428.9 and the meshes' local y is 431.9, so the mesh
		// starts at y 3 inside MainGame; lowering the mesh's local y lowers the board.
		anchor.localPosition = new Vector3(0, 3 - map.StartMeshPosi);
		mc.Meshes = Obj("Meshes", anchor);
		mc.Meshes.transform.localPosition = new Vector3(-2.375f, map.StartMeshPosi);
		// The same transform is both mc.Mesh and map.Mesh, and fixedBalls is its child, so fixed
		// balls move with the mesh.
		mc.Mesh = map.Mesh = mc.Meshes.transform;
		mc.fixedBalls = map.fixedBalls = Obj("fixedBalls", mc.Mesh).transform;

		GameObject ball = Host.Prefab(Obj("ball"));
		ball.AddComponent<Image>();
		// A radius of 0.25 is half the 0.5 column width, so balls in neighbouring columns just
		// touch.
		ball.AddComponent<CircleCollider2D>().radius = 0.25f;
		ball.AddComponent<ball_multi>();
		map.ball = ball;
		map.enemyBall = Host.Prefab(Obj("enemy_ball"));
		map.enemyBall.AddComponent<Image>();
		map.EnemyBoard = Obj("EnemyBoard", game).transform;
		map.EnemyBoard.localPosition = new Vector3(1.1f, 4.6f);

		mc.TopBorder = Obj("TopBorder", game);
		mc.TopBorder.transform.localPosition = new Vector3(0, 3.35f);
		// Centred at y 3.35, 5.4 wide and 0.2 thick, the top border spans x -2.7 to 2.7 and y 3.25
		// to 3.45.
		mc.TopBorder.AddComponent<BoxCollider2D>().size = new Vector2(5.4f, 0.2f);
		foreach (float x in new[] { -2.75f, 2.75f })
		{
			GameObject wall = Obj(x < 0 ? "wall_left" : "wall_right", game);
			wall.tag = "reaction";
			wall.transform.localPosition = new Vector3(x, -0.85f);
			// Each wall is 0.2 thick at x ±2.75, so its inner face is at ±2.65; it is 8.3 tall and
			// centred at -0.85, spanning y -5 to 3.3.
			wall.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 8.3f);
		}

		// box1 is the shooter at (0, -3.6), and the other two boxes sit at x ±0.9, y -4.3.
		mc.box1 = Box("box1", game, 0, -3.6f);
		mc.box2 = Box("box2", game, -0.9f, -4.3f);
		mc.box3 = Box("box3", game, 0.9f, -4.3f);
		GameObject guide = Obj("line_hind", game);
		// The guide and box1 share the MainGame parent, so copying box1's local position puts the
		// guide exactly on the shooter.
		guide.transform.localPosition = mc.box1.localPosition;
		guide.AddComponent<LineRenderer>();
		line_hind hind = guide.AddComponent<line_hind>();
		hind.boxCatapult = mc.box1.gameObject;
		hind.pointer = Host.Prefab(Obj("dot"));
		hind.pointer.AddComponent<Image>();
		hind.pointer.AddComponent<line_point>();

		mc.Character = Character("Character", game, -1.6f, -4.1f);
		mc.Enemy = Character("Enemy", game, 0.4f, 4.4f);
		// The emotion starts hidden at (0.4, 3.8), just below the enemy at (0.4, 4.4).
		GameObject emotion = Obj("Emotion", game, false);
		emotion.transform.localPosition = new Vector3(0.4f, 3.8f);
		emotion.AddComponent<SkeletonGraphic>();
		mc.Emotion = emotion.AddComponent<Emotion>();
		mc.Emotion.Emotion_L = "emotion_lose";
		mc.Emotion.Emotion_W = "emotion_win";
		mc.Emotion.Emotion_1 = "emotion_1";
		mc.Emotion.Emotion_2 = "emotion_2";
		mc.Emotion.Emotion_3 = "emotion_3";
		// The player's danger line is at y -2; the enemy's is at (1.8, 2.6), near the enemy board.
		mc.MyGameSTT = DangerLine("MyGameSTT", game, 0, -2f);
		mc.EnemyGameSTT = DangerLine("EnemyGameSTT", game, 1.8f, 2.6f);

		mc.CanvasEffec = UI("CanvasEffec", game).transform;
		// Both explode prefabs carry an AudioSource holding the "pop" clip.
		mc.Explode_prefab = Effect("explode");
		mc.EExplode_prefab = Effect("enemy_explode");
		mc.ReadyGo = UI("ReadyGo", game, false);
		mc.PreEndGamePanel = UI("PreEndGamePanel", game, false);
		Tmp("result", mc.PreEndGamePanel.transform);

		// The end panel holds the title, win and lose pieces, the replay and exit buttons, and
		// hidden coin effects.
		mc.PanelEndgame = UI("PanelEndgame", canvas, false);
		Transform result = UI("Result", mc.PanelEndgame.transform).transform;
		UI("title", result);
		UI("win", result);
		UI("lose", result);
		mc.btn_replay = UI("btn_replay", mc.PanelEndgame.transform);
		mc.btn_exit = UI("btn_exit", mc.PanelEndgame.transform);
		mc.Replaying = UI("Replaying", mc.PanelEndgame.transform, false);
		mc.EffectCoinsW = UI("EffectCoinsW", mc.PanelEndgame.transform, false);
		mc.EffectCoinsL = UI("EffectCoinsL", mc.PanelEndgame.transform, false);
		mc.EffectPlus = Label("EffectPlus", mc.PanelEndgame.transform);

		mc.PopBetsCoins = UI("PopBetsCoins", canvas, false);
		mc.PopAlert = UI("PopAlert", canvas, false);
		UI("title", mc.PopAlert.transform);
		Tmp("message", mc.PopAlert.transform);
		mc.PopNetwork = UI("PopNetwork", canvas, false);
		mc.PopLoseConnect = UI("PopLoseConnect", canvas, false);
		mc.PopComming = UI("PopComming", canvas, false);
		mc.PopupTimeOut = UI("PopupTimeOut", canvas, false);
		mc.panelloading = UI("panelloading", canvas);

		multiScreen screen = Obj("multiScreen").AddComponent<multiScreen>();
		screen.EnemyOBJ = mc.Enemy.gameObject;
		screen.MyOBJ = mc.Character.gameObject;
		screen.shopcoin = shopcoin;

		server_controller server = Obj("server_controller").AddComponent<server_controller>();
		// These values are the bot's name, level, coins, character and skin as server_controller
		// receives them.
		server.BotName = "Kira";
		server.BotLevel = 12;
		server.BotCoins = 480;
		server.BotChar = 1;
		server.BotSkin = 2;
	}

	/// <summary>
	/// Unlike the game scene's Box, this one holds no ball; it places a box_multi at a local
	/// position.
	/// </summary>
	static Transform Box(string name, Transform parent, float x, float y)
	{
		GameObject box = Obj(name, parent);
		box.transform.localPosition = new Vector3(x, y);
		box.AddComponent<box_multi>();
		return box.transform;
	}

	/// <summary>
	/// A SkeletonGraphic at a local position, with char_action given the 16 animation names it
	/// plays.
	/// </summary>
	static char_action Character(string name, Transform parent, float x, float y)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y);
		go.AddComponent<SkeletonGraphic>();
		char_action c = go.AddComponent<char_action>();
		c.Idle_Center = "idle_center"; c.Idle_Left = "idle_left"; c.Idle_Right = "idle_right";
		c.Idle_CenterW = "idle_center_w"; c.Idle_LeftW = "idle_left_w"; c.Idle_RightW = "idle_right_w";
		c.Force_Center = "force_center"; c.Force_Left = "force_left"; c.Force_Right = "force_right";
		c.Force_CenterW = "force_center_w"; c.Force_LeftW = "force_left_w"; c.Force_RightW = "force_right_w";
		c.Lose = "lose"; c.Lose_loop = "lose_loop"; c.Celeb = "celeb"; c.Celeb_loop = "celeb_loop";
		return c;
	}

	/// <summary>
	/// The normal look starts active and the warning look inactive, both as children of the status
	/// object.
	/// </summary>
	static GameStatus DangerLine(string name, Transform parent, float x, float y)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y);
		GameStatus status = go.AddComponent<GameStatus>();
		status.normal = Obj("normal", go.transform);
		status.warning = Obj("warning", go.transform, false);
		return status;
	}

	static GameObject Effect(string name)
	{
		// The AudioSource is added to what Host.Prefab returns.
		GameObject go = Host.Prefab(Obj(name));
		go.AddComponent<AudioSource>().clip = Clip("pop");
		return go;
	}
}
