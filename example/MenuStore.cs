// _menu's ways into the store and its ads: the stage list's store button (LaunchStore, which removes
// itself where the player has nothing to buy), the other game's button in the group list
// (OpenGameInAppStore) and the one-time promotion panel (LaunchAd_CW2).
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	static void MenuStore(GameObject canvas, GameObject stagePanel, GameObject groupContent)
	{
		Button store = Btn("b_store", stagePanel, "Get Hints");
		store.onClick.AddListener(store.gameObject.AddComponent<LaunchStore>().LaunchStoreScene);

		Button other = Btn("b_otherGame", groupContent);
		OpenGameInAppStore game = other.gameObject.AddComponent<OpenGameInAppStore>();
		game.availableAndroid = true;
		other.gameObject.AddComponent<AudioSource>();
		other.onClick.AddListener(game.buttonPressedAction);

		Make<LaunchAd_CW2>("Panel_Promo", canvas).gameObj_CW2 = Prefab("Dialog Box - Promo");
	}
}
