using UnityEngine;
using UnityEngine.UI;

public class Game_Help : MonoBehaviour
{
	public GameObject gameObject_howToPlay;
	
#pragma mark Front end
	public void buttonPressedAction()
	{
		GameObject toolbarPanel = GameObject.Find("Panel - toolbar");
		
		if(toolbarPanel != null)
		{
			ButtonQuitGame quitGameScript = toolbarPanel.GetComponent<ButtonQuitGame>();
			
			if(quitGameScript != null)
			{
				quitGameScript.buttonPressedAction((int)ButtonQuitGame.EDialogResponses.EDIALOG_RESPONSE_HOW_TO_BEGIN);
			}
		}
	}
	
#pragma mark Editor
	public void buttonPressedAction_Editor()
	{
		GameObject toolbarPanel = GameObject.Find("Panel - toolbar");
		
		if(toolbarPanel != null)
		{
			Editor_ToolbarController toolbarScript = toolbarPanel.GetComponent<Editor_ToolbarController>();
			
			if(toolbarScript != null)
			{
				toolbarScript.buttonPressAction((int)Editor_ToolbarController.EBUTTON_TOOLBAR.EBUTTON_HELP);
			}
		}
	}

}
