// _edit: the puzzle editor.
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	static void Edit()
	{
		MainCamera();
		Canvas();
	}
}
