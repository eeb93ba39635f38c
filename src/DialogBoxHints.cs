/*
 * Switches hint icons in a dialog: at most one of the video-clip and add-item hint icons is shown
 * at a time, and the reveal-answers add-item icon is toggled on its own.
 */
using UnityEngine;
using UnityEngine.UI;


public class DialogBoxHints : MonoBehaviour {
	
	

	public Image hint_videoClip;
	public Image hint_addItem;
	public Image revealAnswers_addItem;
	// Use this for initialization
	void Start () {
	
		if( hint_videoClip == null ) {
			print("***** hint_videoClip NOT SET!");
		}
		if( hint_addItem == null ) {
			print("***** hint_addItem NOT SET!");
		}
		if( revealAnswers_addItem == null ) {
			print("***** revealAnswers_addItem NOT SET!");
		}
	}
	
	public void EnableIcon_HintVideoClip(bool flag)
	{
		GameObject l_gameObject = GameObject.Find("LoadStageInfo");
		StageInfo local_stageInfo = null;
		if (l_gameObject == null)
		{
		    print("**** NO LoadStageInfo GAME OBJECT FOUND!");
		}
		else
		{
		    local_stageInfo = l_gameObject.GetComponent<StageInfo>();
		    if (local_stageInfo == null)
		    {
		        print("**** stageInfoScript NOT FOUND!");
		    }
		}

		// When StageInfo is missing or ads were removed, both icons are left as they are, so this
		// method only switches them while ads remain.
		if( local_stageInfo == null || local_stageInfo.didRemoveAds() ) {
			return;
		}

		hint_videoClip.gameObject.SetActive( flag );
		hint_addItem.gameObject.SetActive( !flag );
	}
	
	public void EnableIcon_HintAddItem(bool flag)
	{
		// Performs the same swap without the StageInfo check, so it also applies after ads are
		// removed.
		hint_addItem.gameObject.SetActive( flag );
		hint_videoClip.gameObject.SetActive( !flag );
	}
	
	public void EnableIcon_AnswersAddItem(bool flag)
	{
		revealAnswers_addItem.gameObject.SetActive( flag );
	}
}
