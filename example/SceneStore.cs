// _store: the in-app store.
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	static void RegisterStorePrefabs()
	{
	}

	static void Store()
	{
		MainCamera();
		Canvas();
	}
}
