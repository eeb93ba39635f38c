/*
 * The stage list, on the object tagged StageSelectView, as MenuGroupController is the group list:
 * one stage button copy per stage of the current group (built-in, My Puzzles or Downloads), each set
 * up by its StageButtonBehavior. Download buttons are tagged StageButtonDownload for the delete mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StageSelect : MonoBehaviour
{
	public ScrollRect	scrollRect;
	public GameObject	gameObject_StageButton;
	public GameObject	gameObject_ScrollView;

	private StageInfo	stageInfoScript;
	ArrayList			buttonList = new ArrayList();

	void Awake()
	{
		if(gameObject_StageButton == null)
		{
			print ("*** NO gameObject_StageButton TO DUPLICATE!");
		}
		if(gameObject_ScrollView == null)
		{
			print ("*** NO SCROLL VIEW TO ATTACH OBJECT!");
		}
	}

	private void InitStageInfoScript()
	{
		if(stageInfoScript != null)
			return;

		GameObject go = GameObject.Find("LoadStageInfo");
		stageInfoScript = go.GetComponent<StageInfo>();
	}

	public void LoadStageSelectButtons()
	{
		InitStageInfoScript();
		UnloadButtons();

		bool isUserGroup = stageInfoScript.isUserGroup();
		bool isDownloadGroup = stageInfoScript.isDownloadGroup();
		int stageCount = stageInfoScript.getGroupStageCount();

		for(int i = 0; i < stageCount; i++)
		{
			GameObject newButton = Instantiate(gameObject_StageButton);
			newButton.transform.SetParent(gameObject_ScrollView.transform, false);
			newButton.name = "Stage " + (i + 1);

			if(isDownloadGroup)
			{
				newButton.tag = "StageButtonDownload";
			}

			newButton.GetComponent<StageButtonBehavior>().InitStageButton(i, isUserGroup, isDownloadGroup);
			buttonList.Add(newButton);
		}
	}

	public void UnloadButtons()
	{
		for(int i = 0; i < buttonList.Count; i++)
		{
			Destroy((GameObject)buttonList[i]);
		}

		buttonList.Clear();
	}

	public void ReloadStageSelectButtons()
	{
		LoadStageSelectButtons();
	}

	public void SaveScrollRectPosition()
	{
		InitStageInfoScript();
		stageInfoScript.setStageSelectScreenScrollYPosition(scrollRect.verticalNormalizedPosition);
	}

	public void AnimateWinForButton(int stageNumber, bool animateWin)
	{
		if(stageNumber < 0 || stageNumber >= buttonList.Count)
		{
			print ("***** NO STAGE BUTTON " + stageNumber + " TO ANIMATE");
			return;
		}

		((GameObject)buttonList[stageNumber]).GetComponent<StageButtonBehavior>().AnimateButtonOnWin(animateWin);
	}

	public void DeleteDownloadStage(int stageNumber)
	{
		InitStageInfoScript();
		stageInfoScript.DeleteDownloadPuzzle(stageNumber);

		LoadStageSelectButtons();

		// the search panel keeps the delete mode while downloads are left
		SearchPuzzle searchPuzzle = FindObjectOfType<SearchPuzzle>();
		if(searchPuzzle != null)
		{
			searchPuzzle.ReloadStageList_EnableDelete();
		}
	}
}
