// _game: the play scene.
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	static void RegisterGamePrefabs()
	{
	}

	static void Game()
	{
		MainCamera();
		Canvas();
	}
}
