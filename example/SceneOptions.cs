// _options: the options panel.
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	static void RegisterOptionsPrefabs()
	{
	}

	static void Options()
	{
		MainCamera();
		Canvas();
	}
}
