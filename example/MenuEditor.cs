// _menu's editor list: EditSelectController on the object tagged EditorSelect, its new and delete
// buttons, and the puzzle button prefab tagged editPuzzleButtons (its prefabs are registered in SceneEdit.cs).
using UnityEngine;
using UnityEngine.UI;

public static partial class Layout
{
	/// <summary>
	/// The panel is made inactive and tagged EditorSelect. Its bare Animator is the one EditButton
	/// later fetches as editSelectAnimator.
	/// </summary>
	static GameObject EditorSelectPanel(GameObject canvas, MenuEditController editMenu, GroupButton_Users myPuzzles)
	{
		GameObject panel = Inactive(Make("Panel_EditorSelect", canvas, "EditorSelect"));
		panel.AddComponent<Animator>();
		EditSelectController select = panel.AddComponent<EditSelectController>();
		select.groupButtonUsers = myPuzzles;
		GameObject scroll = Make("Scroll View - Editor", panel);
		select.scrollRect = scroll.AddComponent<ScrollRect>();
		select.gameObject_InProgress = Make("In Progress", scroll);
		select.t_inProgress = Label("t_inProgress", select.gameObject_InProgress);
		select.gameObject_CompletedPuzzles = Make("Completed", scroll);
		Label("t_completed", select.gameObject_CompletedPuzzles, "Completed puzzles");
		// Only the no-puzzles billboard starts inactive; the In Progress and Completed headers
		// under the scroll view start active.
		select.gameObject_NoPuzzlesBillboard = Inactive(Make("No Puzzles", panel));
		Label("Text", select.gameObject_NoPuzzlesBillboard, "Make your own puzzles!");
		// This lookup depends on RegisterEditPrefabs having run within Register, which Host.Start
		// calls before loading any scene.
		select.gameObject_b_PuzzleEditButton = Prefab("Puzzle Edit Button");
		// The new and delete buttons pass IDs 0 and 1 through their click lambdas. Each gets its
		// own link to the Screen Fade prefab.
		select.gameObject_addButton = EditNewButton("b_new", panel, select, 0);
		select.gameObject_deleteButton = EditNewButton("b_delete", panel, select, 1);

		// back from the editor, the list opens where it was left
		ScrollViewPosition position = scroll.AddComponent<ScrollViewPosition>();
		position.scrollRect = select.scrollRect;
		position.isEditorSelect = true;
		// The position is restored from the edit menu panel's "begin_in" parameter, not from this
		// panel's own Animator.
		editMenu.animator.On("begin_in", position.SetStartPosition, 0.1f);
		return panel;
	}

	static GameObject EditNewButton(string name, GameObject parent, EditSelectController select, int id)
	{
		Button b = Btn(name, parent);
		EditNewButton button = b.gameObject.AddComponent<EditNewButton>();
		button.gameObject_screenFade = Prefab("Screen Fade");
		button.editSelectControllerScript = select;
		b.onClick.AddListener(() => button.buttonPressedAction(id));
		return b.gameObject;
	}

	// one puzzle of the list: its name opens it in the editor; percentage, or submit and share once complete; delete
	static GameObject PuzzleEditButtonPrefab()
	{
		GameObject g = Make("Puzzle Edit Button", null, "editPuzzleButtons");
		g.AddComponent<LayoutElement>().preferredHeight = 150f;
		ButtonPuzzleEdit edit = g.AddComponent<ButtonPuzzleEdit>();
		// b_puzzle gets no Btn label; t_name is added as its child so the name can be set.
		edit.b_puzzleButton = Btn("b_puzzle", g, null, edit.buttonPressedAction);
		edit.t_buttonName = Label("t_name", edit.b_puzzleButton.gameObject);
		edit.gameObject_percentage = Make("Percentage", g);
		edit.t_percentage = Label("t_percentage", g);
		edit.img_percentage = Make<Image>("img_percentage", edit.gameObject_percentage);
		edit.b_submit = Btn("b_submit", g, null, edit.Handle_SubmitButton);
		// The submit label is made separately so t_submit can hold it, while Share uses Btn's own
		// label and starts inactive.
		edit.t_submit = Label("Text", edit.b_submit.gameObject, "Submit");
		edit.b_share = Btn("b_share", g, "Share", edit.ShareWithOthers);
		Inactive(edit.b_share.gameObject);
		edit.t_shareCode = Label("t_shareCode", g);
		edit.b_delete = Btn("b_deletePuzzle", g, "Delete", edit.DeletePuzzle);
		// All five state sprites are blank sprites.
		edit.img_button_submit = new Sprite();
		edit.img_button_cancel = new Sprite();
		edit.img_button_error = new Sprite();
		edit.img_button_share_android = new Sprite();
		edit.img_button_share_ios = new Sprite();
		return g;
	}
}
