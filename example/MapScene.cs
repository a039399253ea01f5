// The "map" scene's objects.
using UnityEngine;

public static partial class Scenes
{
	static void BuildMap()
	{
		Persistent();

	}
}
