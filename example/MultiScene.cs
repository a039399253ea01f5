// The "multi_game" scene's objects.
using UnityEngine;

public static partial class Scenes
{
	static void BuildMulti()
	{
		Persistent();

	}
}
