// _groupWin: a group's completion.
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	static void GroupWin()
	{
		MainCamera();
		Canvas();
	}
}
