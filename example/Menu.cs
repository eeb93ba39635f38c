// _menu: the main menu, the group list, the stage list and the editor list, each a panel whose
// Animator parameters the menu controllers set; FrontEnd Controller opens the screen a scene switch asks for.
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	/// <summary>
	/// Register runs this with the other prefab registrations before Host.Start loads the first
	/// scene, so the Prefab lookups in Menu and in the button factories below find these names.
	/// </summary>
	static void RegisterMenuPrefabs()
	{
		Player.RegisterPrefab("Group Button", GroupButtonPrefab);
		// The separator is only a named object with a LayoutElement; MenuGroupController gets it
		// as gameObject_GroupSeparator.
		Player.RegisterPrefab("Group Separator", () => { GameObject g = Make("Group Separator"); g.AddComponent<LayoutElement>(); return g; });
		Player.RegisterPrefab("Stage Button", StageButtonPrefab);
	}

	/// <summary>
	/// The four panels and their controllers are made first because the lists, back buttons and
	/// main-menu buttons below are wired to them. FrontEnd Controller is made last, once every
	/// object it links to exists.
	/// </summary>
	static void Menu()
	{
		MainCamera();
		GameObject canvas = Canvas();
		Make<BackgroundGradient>("Canvas - background").gradientMaterial = new Material();
		// PauseTouch is handed to MenuGroupController below as gameObject_PauseTouch.
		GameObject pauseTouch = Make("PauseTouch", canvas);
		pauseTouch.AddComponent<PauseTouch>();

		// panels, each moved by its Animator
		GameObject mainPanel = Make("Panel_Main Menu", canvas);
		MenuMainController mainMenu = mainPanel.AddComponent<MenuMainController>();
		mainMenu.animator = mainPanel.AddComponent<Animator>();

		GameObject groupPanel = Make("Panel_Group Select", canvas);
		MenuStageController groupMenu = groupPanel.AddComponent<MenuStageController>();
		groupMenu.animator = groupPanel.AddComponent<Animator>();
		// Each select panel has its own child named "Label" for animator_label, separate from the
		// panel's Animator, so three objects in _menu share that name.
		groupMenu.animator_label = Make<Animator>("Label", groupPanel);

		GameObject stagePanel = Make("Panel_Stage Select", canvas);
		MenuStageSelectController stageMenu = stagePanel.AddComponent<MenuStageSelectController>();
		stageMenu.animator = stagePanel.AddComponent<Animator>();
		stageMenu.animator_label = Make<Animator>("Label", stagePanel);

		GameObject editPanel = Make("Panel_Edit Select", canvas);
		MenuEditController editMenu = editPanel.AddComponent<MenuEditController>();
		editMenu.animator = editPanel.AddComponent<Animator>();
		editMenu.animator_label = Make<Animator>("Label", editPanel);

		// the stage list
		GameObject stageScroll = Make("Scroll View - Stages", stagePanel);
		ScrollRect stageScrollRect = stageScroll.AddComponent<ScrollRect>();
		// The Content object carries the tag StageSelectView, and gameObject_ScrollView points at
		// this Content object rather than at "Scroll View - Stages".
		StageSelect stageSelect = Make<StageSelect>("Content", stageScroll, "StageSelectView");
		stageSelect.scrollRect = stageScrollRect;
		stageSelect.gameObject_StageButton = Prefab("Stage Button");
		stageSelect.gameObject_ScrollView = stageSelect.gameObject;
		ScrollViewPosition stagePosition = stageScroll.AddComponent<ScrollViewPosition>();
		stagePosition.scrollRect = stageScrollRect;
		// SetStartPosition is hooked to the stage panel's "move_in" parameter, so the saved scroll
		// position is applied each time that panel moves in.
		stageMenu.animator.On("move_in", true, stagePosition.SetStartPosition, 0.1f);

		// the group list: its scroll view is what FrontEnd Controller switches on and off
		GameObject groupScroll = Make("Scroll View - Groups", groupPanel);
		ScrollRect groupScrollRect = groupScroll.AddComponent<ScrollRect>();
		// The two fixed buttons below are made before MenuGroupController, so they are the first
		// children of Content. MenuStore and ShareAppButton add their buttons to it later.
		GameObject groupContent = Make("Content", groupScroll, "GroupSelectView");
		// The panel, not the canvas, is passed here and becomes the button's gamObj_Canvas.
		GameObject puzzleOfDay = PuzzleOfDayButton(groupContent, groupPanel);
		GroupButton_Users myPuzzles = MyPuzzlesButton(groupContent);
		MenuGroupController groups = groupContent.AddComponent<MenuGroupController>();
		groups.scrollRect = groupScrollRect;
		groups.gameObject_GroupButton = Prefab("Group Button");
		groups.gameObject_GroupSeparator = Prefab("Group Separator");
		groups.gameObject_GroupButtonPuzzleDay = puzzleOfDay;
		groups.gameObject_GroupButtonUser = myPuzzles.gameObject;
		// The add-more button is a child of the panel, not of Content, so it sits outside the
		// scrolling list.
		groups.gameObject_GroupButtonAddMore = AddMoreButton(groupPanel);
		groups.gameObject_ScrollView = groupContent;
		groups.gameObject_PauseTouch = pauseTouch;
		groupScroll.AddComponent<ScrollViewActivate>().groupController = groups;
		ScrollViewPosition groupPosition = groupScroll.AddComponent<ScrollViewPosition>();
		groupPosition.scrollRect = groupScrollRect;
		// Only the group list's ScrollViewPosition sets isGroupSelect; the stage list's keeps the
		// field's default.
		groupPosition.isGroupSelect = true;
		groupMenu.animator.On("move_in", true, groupPosition.SetStartPosition, 0.1f);

		// the editor list
		GameObject editorSelect = EditorSelectPanel(canvas, editMenu, myPuzzles);
		myPuzzles.editSelectScript = editorSelect.GetComponent<EditSelectController>();

		// back buttons, each with its Escape key
		FrontEnd_BackButton backGroup = BackButton("b_back - Group", groupPanel, BUTTON_IDS.BTN_FROM_GROUP_TO_MENU, out groupMenu.escapeScript);
		FrontEnd_BackButton backStage = BackButton("b_back - Stage", stagePanel, BUTTON_IDS.BTN_FROM_STAGE_TO_GROUP, out stageMenu.escapeScript);
		FrontEnd_BackButton backEdit = BackButton("b_back - Edit", editPanel, BUTTON_IDS.BTN_FROM_EDITOR_TO_MENU, out editMenu.escapeScript);
		// Only the editor list's Escape object starts inactive; the group and stage ones stay
		// active.
		Inactive(editMenu.escapeScript.gameObject);
		// Every back button gets all four menu controllers and the stage list, whatever panel it
		// sits on.
		foreach (FrontEnd_BackButton back in new[] { backGroup, backStage, backEdit }) {
			back.mainMenuScript = mainMenu;
			back.groupMenuScript = groupMenu;
			back.stageMenuScript = stageMenu;
			back.editMenuScript = editMenu;
			back.stageSelectLayoutScript = stageSelect;
		}

		// the main menu's buttons
		Btn("b_start", mainPanel, "Start", () => { mainMenu.MoveOut(); groupMenu.MoveIn(); });
		Button options = Btn("b_options", mainPanel, "Options");
		OptionButtonBehavior optionsButton = options.gameObject.AddComponent<OptionButtonBehavior>();
		optionsButton.mainMenuScript = mainMenu;
		// doAction is added as the listener only after the component exists.
		options.onClick.AddListener(optionsButton.doAction);
		EditButton(mainPanel, mainMenu, editMenu, editorSelect);
		// This must follow the editSelectScript assignment above; earlier, it would pass null to
		// GroupButton_Downloads.
		DownloadsButton(mainPanel, mainMenu, stageMenu, myPuzzles.editSelectScript);
		ButtonGetAttention attention = mainPanel.AddComponent<ButtonGetAttention>();
		// The mini buttons get IDs 0, 1 and 2 for rate, share and facebook. Their returned
		// Animators feed ButtonGetAttention.
		attention.anim_rate = MiniButton("b_rate", mainPanel, 0);
		attention.anim_share = MiniButton("b_share", mainPanel, 1);
		attention.anim_facebook = MiniButton("b_facebook", mainPanel, 2);
		VersionString version = mainPanel.AddComponent<VersionString>();
		version.t_version = Label("t_version", mainPanel);

		// A second ButtonGetAttention sits on the group panel with isForGroups set. Its Animator
		// is read back with GetComponent, because AddMoreButton returns the GameObject, not the
		// Animator.
		ButtonGetAttention groupAttention = groupPanel.AddComponent<ButtonGetAttention>();
		groupAttention.isForGroups = true;
		groupAttention.anim_purchase_groups = groups.gameObject_GroupButtonAddMore.GetComponent<Animator>();

		// MenuStore puts b_store on the stage panel, b_otherGame into the group Content and the
		// promo panel on the canvas. MenuSearch hangs its search panel off stageMenu's Animator.
		MenuStore(canvas, stagePanel, groupContent);
		ShareAppButton(groupContent);
		MenuSearch(stagePanel, stageMenu);
		// the main panel's entry animation brings it in
		mainMenu.MoveIn();

		// FrontEnd Controller is a root object outside the canvas. It gets the group scroll object
		// itself, not its Content, as the scroll view it switches.
		FrontEndController frontEnd = Make<FrontEndController>("FrontEnd Controller");
		frontEnd.mainMenuScript = mainMenu;
		frontEnd.groupMenuScript = groupMenu;
		frontEnd.stageMenuScript = stageMenu;
		frontEnd.editMenuScript = editMenu;
		frontEnd.stageSelectScript = stageSelect;
		frontEnd.gameObject_groupSelectScrollView = groupScroll;
		frontEnd.gameObject_editorSelect = editorSelect;
	}

	/// <summary>
	/// This builds a "Back" button with its sound and Animator, plus a sibling EscapeBackButton on
	/// the same panel with the same ID and a link to this button. For example, "b_back - Group"
	/// gives "Escape - b_back - Group" with BTN_FROM_GROUP_TO_MENU.
	/// </summary>
	static FrontEnd_BackButton BackButton(string name, GameObject panel, BUTTON_IDS id, out EscapeBackButton escape)
	{
		Button b = Btn(name, panel, "Back");
		FrontEnd_BackButton back = b.gameObject.AddComponent<FrontEnd_BackButton>();
		back.au_backSFX = b.gameObject.AddComponent<AudioSource>();
		back.animator = b.gameObject.AddComponent<Animator>();
		// The lambda captures this call's id parameter, so each back button keeps its own ID.
		b.onClick.AddListener(() => back.buttonPressedAction((int)id));
		escape = Make<EscapeBackButton>("Escape - " + name, panel);
		escape.buttonId = (int)id;
		escape.feScript = back;
		return back;
	}

	/// <summary>
	/// The mini buttons have no label. The Animator is added after the click wiring and is returned
	/// for ButtonGetAttention, not used here.
	/// </summary>
	static Animator MiniButton(string name, GameObject parent, int id)
	{
		Button b = Btn(name, parent);
		ShareGame share = b.gameObject.AddComponent<ShareGame>();
		share.miniButtonID = id;
		b.onClick.AddListener(share.Handle_MiniButton);
		return b.gameObject.AddComponent<Animator>();
	}

	/// <summary>
	/// editSelectAnimator is read with GetComponent from the Animator that EditorSelectPanel adds,
	/// so that panel must be built first.
	/// </summary>
	static void EditButton(GameObject parent, MenuMainController mainMenu, MenuEditController editMenu, GameObject editorSelect)
	{
		Button b = Btn("b_edit", parent);
		EditButtonBehavior edit = b.gameObject.AddComponent<EditButtonBehavior>();
		b.gameObject.AddComponent<ColorChange>();
		edit.mainMenuScript = mainMenu;
		edit.editMenuScript = editMenu;
		edit.editSelectAnimator = editorSelect.GetComponent<Animator>();
		edit.b_editButton = b;
		// The label is made here rather than through Btn's label parameter, so that t_editButton
		// can hold it.
		edit.t_editButton = Label("Text", b.gameObject, "Puzzle Editor");
		edit.img_editButtonIcon = Make<Image>("img_icon", b.gameObject);
		edit.img_editButton_locked = Make<Image>("img_locked", b.gameObject);
		edit.img_button_locked = new Sprite();
		// The NEW tag starts inactive; Inactive returns the GameObject, so GetComponent recovers
		// the Text.
		edit.t_newTag = Inactive(Label("t_new", b.gameObject, "NEW").gameObject).GetComponent<Text>();
		b.onClick.AddListener(edit.doAction);
	}

	/// <summary>
	/// Both scripts share one object. The three listeners run in the order they are added:
	/// DownloadButtonBehavior.doAction, then GroupButton_Downloads.buttonPressedAction, then
	/// LoadStageSelect.
	/// </summary>
	static void DownloadsButton(GameObject parent, MenuMainController mainMenu, MenuStageSelectController stageMenu, EditSelectController editSelect)
	{
		Button b = Btn("b_downloads", parent, "Downloads");
		DownloadButtonBehavior downloads = b.gameObject.AddComponent<DownloadButtonBehavior>();
		downloads.mainMenuScript = mainMenu;
		downloads.stageSelectScript = stageMenu;
		GroupButton_Downloads group = b.gameObject.AddComponent<GroupButton_Downloads>();
		group.editSelectScript = editSelect;
		b.onClick.AddListener(downloads.doAction);
		b.onClick.AddListener(group.buttonPressedAction);
		b.onClick.AddListener(group.LoadStageSelect);
	}

	/// <summary>
	/// Menu reads this button's Animator back with GetComponent for the group panel's
	/// ButtonGetAttention.
	/// </summary>
	static GameObject AddMoreButton(GameObject parent)
	{
		Button b = Btn("b_addMore", parent);
		GroupButton_AddMore addMore = b.gameObject.AddComponent<GroupButton_AddMore>();
		addMore.addMoreButton = b;
		addMore.t_buttonText = Label("Text", b.gameObject);
		addMore.animator = b.gameObject.AddComponent<Animator>();
		return b.gameObject;
	}

	static GameObject PuzzleOfDayButton(GameObject parent, GameObject panel)
	{
		Button b = Btn("b_puzzleOfDay", parent);
		GameObject g = b.gameObject;
		GroupButton_PuzzleOfDay day = g.AddComponent<GroupButton_PuzzleOfDay>();
		day.groupButton = b;
		day.animator = g.AddComponent<Animator>();
		day.a_tap = g.AddComponent<AudioSource>();
		day.t_groupButton_Label = Label("Text", g);
		day.t_date_Label = Label("t_date", g);
		day.t_progress = Label("t_progress", g);
		// The four state objects are all made active here; only the spinner starts inactive.
		day.gamObj_New = Make("NEW", g);
		day.gamObj_InProgress = Make("IN PROGRESS", g);
		day.gamObj_Complete = Make("COMPLETE", g);
		day.gamObj_Error = Make("ERROR", g);
		day.img_spinner = Inactive(Make("img_spinner", g)).AddComponent<Image>();
		day.img_button_error = new Sprite();
		day.gamObj_Canvas = panel;	// its network error dialog goes beside the panel, in the canvas
		day.part_correctAnswer = Prefab("Particles");
		b.onClick.AddListener(day.buttonPressedAction);
		return g;
	}

	/// <summary>
	/// Clicks call buttonPressedAction, and LoadStageSelect runs off the Animator's "pressed"
	/// parameter. The component is returned so that Menu can set editSelectScript once the editor
	/// list exists.
	/// </summary>
	static GroupButton_Users MyPuzzlesButton(GameObject parent)
	{
		Button b = Btn("b_myPuzzles", parent);
		GameObject g = b.gameObject;
		GroupButton_Users users = g.AddComponent<GroupButton_Users>();
		users.groupButton = b;
		users.animator = g.AddComponent<Animator>();
		users.animator.On("pressed", users.LoadStageSelect);
		users.a_tap = g.AddComponent<AudioSource>();
		users.t_groupButton_Label = Label("Text", g);
		users.t_groupButtonStageCount = Label("t_count", g);
		b.onClick.AddListener(users.buttonPressedAction);
		return users;
	}

	// a group's button: its press animation ends in LoadStageSelect
	static GameObject GroupButtonPrefab()
	{
		// Like every prefab here, the button is built with no parent.
		Button b = Btn("Group Button", null);
		GameObject g = b.gameObject;
		GroupButtonBehavior group = g.AddComponent<GroupButtonBehavior>();
		group.groupButton = b;
		group.animator = g.AddComponent<Animator>();
		group.animator.On("pressed", group.LoadStageSelect);
		group.a_tap = g.AddComponent<AudioSource>();
		group.t_groupButton = Label("Text", g);
		group.t_groupButtonProgress = Label("t_progress", g);
		group.t_groupButtonUnlockCount = Label("t_unlockCount", g);
		group.image_star = Make<Image>("img_star", g);
		group.image_star_disabled = Make<Image>("img_star_disabled", g);
		group.gameObject_newLabel = Make("NEW", g);
		group.part_correctAnswer = Prefab("Particles");
		b.onClick.AddListener(group.buttonPressedAction);
		return g;
	}

	/// <summary>
	/// The button is built by hand instead of through Btn, so its Image can be both stage.button
	/// and the Button's targetGraphic.
	/// </summary>
	static GameObject StageButtonPrefab()
	{
		GameObject g = Make("Stage Button");
		StageButtonBehavior stage = g.AddComponent<StageButtonBehavior>();
		stage.button = g.AddComponent<Image>();
		stage.stageSelectButton = g.AddComponent<Button>();
		stage.stageSelectButton.targetGraphic = stage.button;
		stage.animator = g.AddComponent<Animator>();
		stage.a_tap = g.AddComponent<AudioSource>();
		// The number label has no field; it carries the tag StageName. The child named "StageName"
		// made below is a different object.
		Label("t_number", g).tag = "StageName";
		stage.progress_back = Make<Image>("progress_back", g);
		stage.progress_mid = Make<Image>("progress_mid", g);
		stage.progress_top = Make<Image>("progress_top", g);
		stage.progress_new = Make<Image>("progress_new", g);
		stage.progress_win = Make<Image>("progress_win", g);
		stage.progress_effect = Make<Image>("progress_effect", g);
		stage.gameObject_stageName = Make("StageName", g);
		stage.t_stageName = Label("t_stageName", stage.gameObject_stageName);
		stage.gameObject_author = Label("t_author", g).gameObject;
		// The delete button starts inactive, with DeletePuzzle already wired through Btn's onClick
		// parameter.
		stage.b_delete = Inactive(Btn("b_delete", g, "Delete", stage.DeletePuzzle).gameObject).GetComponent<Button>();
		stage.effect_star = Prefab("Particles");
		stage.stageSelectButton.onClick.AddListener(stage.buttonPressedAction);
		return g;
	}
}
