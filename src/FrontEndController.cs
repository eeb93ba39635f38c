/*
 * The menu scene's director, on "FrontEnd Controller". StageInfo asks it, after a scene switch, to
 * open the menu inside one of its screens: the stage list, the group list or the editor list. It
 * also switches the group list's scroll view and the editor list on and off for the menus.
 */
using UnityEngine;

public class FrontEndController : MonoBehaviour
{
	public MenuMainController			mainMenuScript;
	public MenuStageController			groupMenuScript;
	public MenuStageSelectController	stageMenuScript;
	public MenuEditController			editMenuScript;
	public StageSelect					stageSelectScript;

	public GameObject					gameObject_groupSelectScrollView;
	public GameObject					gameObject_editorSelect;

	void Awake()
	{
		if(mainMenuScript == null) 						{ print("***** mainMenuScript NOT SET"); }
		if(groupMenuScript == null) 					{ print("***** groupMenuScript NOT SET"); }
		if(stageMenuScript == null) 					{ print("***** stageMenuScript NOT SET"); }
		if(editMenuScript == null) 						{ print("***** editMenuScript NOT SET"); }
		if(stageSelectScript == null) 					{ print("***** stageSelectScript NOT SET"); }
		if(gameObject_groupSelectScrollView == null) 	{ print("***** gameObject_groupSelectScrollView NOT SET"); }
		if(gameObject_editorSelect == null) 			{ print("***** gameObject_editorSelect NOT SET"); }
	}

	// back from a stage: straight into the current group's stage list
	public void BeginFromStages()
	{
		mainMenuScript.BeginOut();
		groupMenuScript.BeginOut();
		stageMenuScript.StartSelected();

		stageSelectScript.LoadStageSelectButtons();
	}

	// into the group list
	public void BeginFromGroups()
	{
		mainMenuScript.BeginOut();
		groupMenuScript.StartSelected();
	}

	// back from the editor: into the editor list
	public void BeginFromEditorSelect()
	{
		mainMenuScript.BeginOutForEditor();
		EnableEditorSelect(true);
		editMenuScript.BeginIn();
	}

	public void EnableGroupSelectScrollView(bool flag)
	{
		gameObject_groupSelectScrollView.SetActive(flag);
	}

	public void EnableEditorSelect(bool flag)
	{
		gameObject_editorSelect.SetActive(flag);
	}
}
