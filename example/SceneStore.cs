// _store: the in-app store. Panel_Store holds InAppStore and InAppListeners: each product's button
// (the int is the product's place in InAppProducts.productID_index, 5 is restore) with its price, the
// mark shown once bought and the image spinning while prices load. Back is OptionsController's: it
// returns to the scene StageInfo kept (the game or the options), else to the menu screen it kept.
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	static void RegisterStorePrefabs()
	{
		// the store's ads on _menu: the promotion panel LaunchAd_CW2 spawns
		Player.RegisterPrefab("Dialog Box - Promo", PromoPanel);
	}

	static void Store()
	{
		MainCamera();
		GameObject canvas = Canvas();
		GameObject panel = Make("Panel_Store", canvas);
		InAppStore store = panel.AddComponent<InAppStore>();
		store.img_button_ok = store.img_button_purchase = store.img_button_cancel = new Sprite();
		Label("t_title", panel, "GAME ADDITIONS");
		store.b_addHint = StoreButton("b_addHint", panel, "ADDITIONAL HINT", 0, store, out store.t_price_hint, out store.img_obtained_hint, out store.img_loading_hints);
		store.b_addUnlimitedHint = StoreButton("b_addUnlimitedHint", panel, "UNLIMITED HINTS", 1, store, out store.t_price_hintUnlimited, out store.img_obtained_hintUnlimited, out store.img_loading_hintUnlimited);
		store.b_revealAnswers = StoreButton("b_revealAnswers", panel, "REVEAL ANSWERS", 2, store, out store.t_price_revealAnswers, out store.img_obtained_revealAnswers, out store.img_loading_revealAnswers);
		store.b_addGroup = StoreButton("b_addGroup", panel, "ADD MORE GROUPS", 3, store, out store.t_price_levels, out store.img_obtained_levels, out store.img_loading_levels);
		store.b_removeAds = StoreButton("b_removeAds", panel, "REMOVE ADS", 4, store, out store.t_price_removeAds, out store.img_obtained_removeAds, out store.img_loading_removeAds);
		store.b_restore = Btn("b_restore", panel, "RESTORE PURCHASES", () => store.buttonPressedAction(5));
		panel.AddComponent<InAppListeners>();

		OptionsController back = panel.AddComponent<OptionsController>();
		back.animator = panel.AddComponent<Animator>();
		back.gameObject_screenFade = Prefab("Screen Fade");
		Button b = Btn("b_back", panel, "Back", back.ExitOptionsScreen);
		back.au_backButton = b.gameObject.AddComponent<AudioSource>();
		back.animator_backButton = b.gameObject.AddComponent<Animator>();
	}

	static Button StoreButton(string name, GameObject panel, string label, int id, InAppStore store, out Text price, out Image obtained, out Image loading)
	{
		Button b = Btn(name, panel, label, () => store.buttonPressedAction(id));
		price = Label("t_price", b.gameObject);
		obtained = Make<Image>("img_obtained", b.gameObject);
		loading = Make<Image>("img_loading", b.gameObject);
		return b;
	}

	// "get it" opens the other game's store page; "close" or Escape leaves; "exit" ends in DismissDialogBox
	static GameObject PromoPanel()
	{
		GameObject root = Make("Dialog Box - Promo");
		DialogBoxScript_CW2 db = root.AddComponent<DialogBoxScript_CW2>();
		db.animator = root.AddComponent<Animator>();
		db.animator.On("exit", true, db.DismissDialogBox);
		db.au_leftButton = root.AddComponent<AudioSource>();
		db.au_rightButton = root.AddComponent<AudioSource>();
		db.button_l = DialogButton("b_promo_get", root, "Get it", out db.animator_l, out db.img_l);
		db.button_r = DialogButton("b_promo_close", root, "Close", out db.animator_r, out db.img_r);
		db.gameObject_rightButton = db.button_r.gameObject;
		return root;
	}
}
