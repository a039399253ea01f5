// The "menu" scene's objects.
using UnityEngine;

public static partial class Scenes
{
	static void BuildMenu()
	{
		Persistent();
		Obj("DetectFistTime").AddComponent<DetectFistTime>();
	}
}
