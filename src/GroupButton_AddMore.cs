using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GroupButton_AddMore : MonoBehaviour {
	
	public Text 	t_buttonText;
	
	public Animator animator;
	
	public Button 	addMoreButton;
	
	public Sprite 	img_button_share;
	public Sprite	img_button_cancel;

	void Awake()
	{
		if(addMoreButton == null)
		{
			print("***** addMoreButton NOT SET!");
		}
	
		if(t_buttonText == null)
		{
			print("***** t_buttonText NOT SET!");
		}
		
		if(animator == null)
		{
			print("***** animator NOT SET!");
		}
	}

	public void InitButtonMode(int mode)
	{
		InitButtonListener(mode);

		string buttonText = "Add More Puzzles!";
		
		// Start it off with the button prompt menu
		InitButtonText(buttonText);
	}
	
	private void InitButtonListener(int mode)
	{
		// Initialize its function to launch the store to load new puzzles
		addMoreButton.onClick.AddListener(() => {Handle_LaunchStore(); });
	}
	
	private void InitButtonText(string text)
	{
		t_buttonText.text = text;
	}
	
#pragma mark Front end
	private void Handle_LaunchStore()
	{
		StartCoroutine(LaunchStore());
	}
	
	IEnumerator LaunchStore()
	{
		// For the sake of polish (must allow press animation time to finish)
		yield return new WaitForSeconds(0.15f);
		
		GameObject stageInfo = GameObject.Find ("LoadStageInfo");
		
		StageInfo stageInfoScript = stageInfo.GetComponent<StageInfo>();
		
		// Launch store; back returns to the group list
		stageInfoScript.SetPreviousMainMenuScreen((int)StageInfo.MAIN_MENU.SCREEN_GROUP);
		stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_INAPPSTORE, (int)StageInfo.MAIN_MENU.SCREEN_MAIN);
	}
}
