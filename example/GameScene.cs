// The "game" scene's objects. The level is game_controller.current_level, set before the load (as the map does).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Persistent runs first, so game_controller, SoundBase and the other shared managers are made
	/// before any of this scene's own objects.
	/// </summary>
	static void BuildGame()
	{
		Persistent();

		Obj("GamePlay").AddComponent<GamePlay>();

		GameObject main = Obj("mainscript");
		mainscript ms = main.AddComponent<mainscript>();
		// The shooter box sits at world (0, -4) with a ball tagged "red", and the next-ball box
		// sits at (-1.5, -4.5) with a ball tagged "blue".
		ms.boxCatapult = Box("boxCatapult", main.transform, 0f, -4f, "ball_red", "red");
		ms.boxNext = Box("boxNext", main.transform, -1.5f, -4.5f, "ball_blue", "blue");

		GameObject canvas = UI("Canvas");
		canvas.AddComponent<AnimationManager>();
		Img("background", canvas.transform).gameObject.AddComponent<chagelevelgb>();
		Transform items = UI("Items", canvas.transform, true, 0f, -800f).transform;
		// Each boost object's x comes from the child count before it is added: 0, 1, 2 and 3
		// children give x -300, -100, 100 and 300.
		foreach (BoostType b in new[] { BoostType.ShowMoreWay, BoostType.ThreeBallShow, BoostType.RedBallBoost, BoostType.LockDead })
			UI("" + b, items, true, -300f + 200f * items.childCount, 0f);

		GameObject tutorial = UI("Tutorial", canvas.transform);
		Transform pointer = UI("pointer", tutorial.transform).transform;
		UI("circle", pointer);
		UI("hand", pointer);
		Tutorial tuto = tutorial.AddComponent<Tutorial>();
		tuto.Canvas = canvas;
		tuto.tuto = Tmp("text", tutorial.transform);

		GameObject ready = UI("ReadyGo", canvas.transform);
		ready.AddComponent<Animator>();
		ready.AddComponent<banner_animation>();

		FixResoulutionGame fix = canvas.AddComponent<FixResoulutionGame>();
		fix.transGemShop = (RectTransform)UI("GemShop", canvas.transform, true, 0f, -150f).transform;

		GameObject dragon = Obj("Dragon");
		// The effect object is made inactive, as a child of the dragon.
		dragon.AddComponent<DragonScript>().effect = Obj("effect", dragon.transform, false);
	}

	/// <summary>A Square at a world place, holding a ball of that colour tag.</summary>
	static Square Box(string name, Transform parent, float x, float y, string ball, string color)
	{
		Square box = Obj(name, parent).AddComponent<Square>();
		box.transform.position = new Vector3(x, y, 0f);
		// The ball is a sibling of the box under the same parent, not its child, so it gets the
		// box's world position copied onto it instead of following the box.
		box.Busy = Obj(ball, parent);
		box.Busy.tag = color;
		box.Busy.layer = LayerMask.NameToLayer("Ball");
		box.Busy.transform.position = box.transform.position;
		return box;
	}
}
