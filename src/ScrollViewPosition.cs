/*
 * Restores a scroll view to the vertical position StageInfo saved for the stage, group or editor
 * select screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewPosition : MonoBehaviour {

	public bool isGroupSelect;
	public bool isEditorSelect;
	public ScrollRect scrollRect;

	public void SetStartPosition(){

		GameObject gameObject_StageInfo = GameObject.Find( "LoadStageInfo");
		StageInfo stageInfoScript = gameObject_StageInfo.GetComponent<StageInfo>();
		float scrollViewPos = stageInfoScript.getStageSelectScreenScrollYPosition ();

		// If both flags are set, the editor position wins because it is checked last.
		if (true == isGroupSelect) {
			scrollViewPos = stageInfoScript.getGroupSelectScreenScrollYPosition();
		}

		if (true == isEditorSelect) {
			scrollViewPos = stageInfoScript.getEditorSelectScreenScrollYPosition();
		}

		// A stored -1 means no saved position, so the scroll rect keeps its current position.
		if (-1 != scrollViewPos) {
			scrollRect.verticalNormalizedPosition = scrollViewPos;
		}
	}
}
