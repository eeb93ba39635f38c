// _menu's search bar for the Downloads group (SearchPuzzle): the share-code field, "+" (add) and
// "-" (delete mode), the description billboard, the spinner, the info text and the help button.
// It shows on the stage list only for the Downloads group: each time the panel moves in, it follows
// StageInfo's current group, as the panel's move-in does in the scene.
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	static void MenuSearch(GameObject stagePanel, MenuStageSelectController stageMenu)
	{
		// built inactive: SearchPuzzle's Awake reads its fields when the panel first shows
		GameObject panel = Inactive(Make("Search Puzzle", stagePanel));
		SearchPuzzle search = panel.AddComponent<SearchPuzzle>();
		search.a_tap = panel.AddComponent<AudioSource>();
		search.img_button_error = new Sprite();

		search.if_searchInputField = Make<InputField>("if_searchCode", panel);
		search.if_searchInputField.placeholder = Label("Placeholder", search.if_searchInputField.gameObject, "share code");
		search.t_searchCode = search.if_searchInputField.textComponent = Label("Text", search.if_searchInputField.gameObject);
		search.if_searchInputField.onValueChanged.AddListener(text => search.InputFieldValueChange());

		search.gameObject_addButton = Btn("b_add", panel, "+", () => search.buttonPressedAction(0)).gameObject;
		search.gameObject_delButton = Btn("b_del", panel, "-", () => search.buttonPressedAction(1)).gameObject;
		search.gameObject_descriptionBoard = Inactive(Make("Description Board", panel));
		search.gameObject_descriptionBoard.AddComponent<Animator>();
		Label("Text", search.gameObject_descriptionBoard, "Download puzzles your friends made: type their share code and tap +.");
		search.img_spinner = Inactive(Make("img_spinner", panel)).AddComponent<Image>();
		search.t_searchInfo = Label("t_searchInfo", panel);

		search.b_helpButton = Btn("b_help", panel, "?");
		DownloadHelp help = search.b_helpButton.gameObject.AddComponent<DownloadHelp>();
		search.b_helpButton.onClick.AddListener(help.buttonPressedAction);

		stageMenu.animator.On("move_in", true, () => panel.SetActive(GameObject.Find("LoadStageInfo").GetComponent<StageInfo>().isDownloadGroup()), 0.1f);
	}
}
