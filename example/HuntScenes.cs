// The engine's part: the hunt scenes.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterHunts() { }
}
