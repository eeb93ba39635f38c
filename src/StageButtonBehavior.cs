/*
 * Drives one stage-select button. InitStageButton stores the stage id and the user and downloaded
 * flags, then reads the stage state and answer bits from the scene's StageInfo. It sets the
 * progress fill, shows the name and author, and calls SetStageButtonStatus, which colors the
 * button from the current theme and picks which progress images show. A press records the stage,
 * saves the scroll position and switches to the game scene. Delete mode greys the button and hides
 * the progress images, and leaving it restores them and reapplies the status.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text.RegularExpressions;


public class StageButtonBehavior : MonoBehaviour {
	
	public Button stageSelectButton;
	public AudioSource a_tap;
	public AudioClip a_star;


	private enum STAGE_STATUS {
		STAGE_NEW,
		STAGE_IN_PROGRESS,
		STAGE_COMPLETED
	};

	public Animator animator;
	private string animTrigger = string.Empty;
	public Image button;
	public Image progress_effect;
	public Image progress_back;
	public Image progress_top;
	public Image progress_mid;
	public Image progress_new;
	public Image progress_win;
	public Text t_stageName;
	public GameObject gameObject_stageName;
	public GameObject gameObject_author;
	public Button b_delete;
	public GameObject effect_star;

	/// <summary>
	/// Holds a STAGE_STATUS value as an int. User stages never set it, so they keep 0, which is
	/// STAGE_NEW.
	/// </summary>
	private int stageStatus;
	/// <summary>
	/// A value of -1 means InitStageButton has not run, and then buttonPressedAction does not set
	/// the current stage.
	/// </summary>
	private int stageNumber = -1;
	private StageInfo stageInfoScript;
	private bool isUserStage;
	private bool isDownloadedStage;
	private Color savedColor;
	private Color deleteColor;
	
	// Use this for initialization
	void Awake ()
	{
		if (stageSelectButton == null){
			print("*** STAGE SELECT BUTTON - NOT ASSIGNED!");
		}

		GameObject infoObject = GameObject.Find("LoadStageInfo");
		stageInfoScript = infoObject.GetComponent<StageInfo>();
		
		if (stageInfoScript == null){
			print("*** COULD NOT GET STAGE INFO SCRIPT!");
		}
		
		if (animator == null){
			print("***** animator NOT SET!");
		}
		
		if (progress_back == null){
			print("***** progress_back NOT SET!");
		}
		if (progress_top == null){
			print("***** progress_top NOT SET!");
		}
		if (progress_mid == null){
			print("***** progress_mid NOT SET!");
		}
		if (progress_new == null){
			print("***** progress_new NOT SET!");
		}
		if (progress_win == null){
			print("***** progress_win NOT SET!");
		}
		
		if (progress_effect == null){
			print("***** progress_effect NOT SET!");
		}
		
		if (effect_star == null){
			print("***** effect_star NOT SET!");
		}
		
		
		if (t_stageName == null){
			print("***** t_stageName NOT SET!");
		}
		if (gameObject_stageName == null){
			print("***** gameObject_stageName NOT SET!");
		}
		
		
		// This color is captured before any theme coloring, for use when delete mode is left.
		savedColor = button.color;
		deleteColor = new Color(195.0f/255.0f, 186.0f/255.0f, 186.0f/255.0f);
		
	}
	
	void Start ()
	{		
        
	}
	
	void SetStageButtonStatus()
	{
        ColorTheme.GradientColor GColor = ColorTheme.GetCurrentGradientColor();

		Color buttonMyColor = GColor.bottom;
		
        float NewDivide = 1.6f;
        float buttonCol_Half = 0.4f;

		// Compresses each channel to c/1.6 + 0.4. For example, a bottom channel of 0.8 becomes 0.9
		// here and 0.5 after the next subtraction.
		buttonMyColor = new Color(buttonMyColor.r / NewDivide + buttonCol_Half, buttonMyColor.g / NewDivide + buttonCol_Half, buttonMyColor.b / NewDivide + buttonCol_Half, 1);
		
		progress_win.enabled = false;
		progress_effect.enabled = false;
		// The three-argument Color sets alpha to 1. The StageName text below always gets this
		// darker c/1.6 value, whatever the status.
		buttonMyColor = new Color(buttonMyColor.r - buttonCol_Half, buttonMyColor.g - buttonCol_Half, buttonMyColor.b - buttonCol_Half);

		foreach (Transform child in stageSelectButton.transform){
			if (child.CompareTag("StageName")){
				child.gameObject.GetComponent<Text>().color = buttonMyColor;
			}
		}
		
		
		// New stages keep c/1.6. In-progress stages get c/1.6 + 0.4, which is 0.9 in the example.
		// Completed stages get c/1.6 + 0.3, which is 0.8. Any value outside the enum is treated as
		// new.
		switch (stageStatus){
    		case (int)STAGE_STATUS.STAGE_IN_PROGRESS:
				progress_new.enabled = false;
				buttonMyColor = new Color(buttonMyColor.r + buttonCol_Half, buttonMyColor.g + buttonCol_Half, buttonMyColor.b + buttonCol_Half);
    			break;
    		case (int)STAGE_STATUS.STAGE_COMPLETED:
				progress_win.enabled = true;
				progress_back.enabled = false;
				progress_mid.enabled = false;
				progress_new.enabled = false;
				progress_top.enabled = false;
				buttonMyColor = new Color(buttonMyColor.r + buttonCol_Half, buttonMyColor.g + buttonCol_Half, buttonMyColor.b + buttonCol_Half);
				// The same variable is reused as a smaller 0.1 step, so completed buttons end
				// slightly darker than in-progress ones.
				buttonCol_Half = 0.1f;
				buttonMyColor = new Color(buttonMyColor.r - buttonCol_Half, buttonMyColor.g - buttonCol_Half, buttonMyColor.b - buttonCol_Half);
				break;
    		case (int)STAGE_STATUS.STAGE_NEW:
    		default:
				progress_new.enabled = true;
				progress_back.enabled = false;
				progress_mid.enabled = false;
				progress_top.enabled = false;
    			break;
		}
		
		// The effect is always switched off here, so enableEffect must be called after this to
		// show it.
		progress_effect.enabled = false;
		button.color = buttonMyColor;
		progress_top.color = buttonMyColor;
	}
	
	
	public void InitStageButton(int id, bool stageIsUserStage, bool stageIsDownloaded)
	{
		stageNumber = id;
		isUserStage = stageIsUserStage;
		isDownloadedStage = stageIsDownloaded;
		
		// Looks StageInfo up again when the reference cached in Awake is missing.
		if (stageInfoScript == null){
			GameObject infoObject = GameObject.Find("LoadStageInfo");			
			stageInfoScript = infoObject.GetComponent<StageInfo>();
		}
		
		
		if (!isUserStage){
			stageStatus = stageInfoScript.GetStageState(stageNumber);
			
			byte answerBits = stageInfoScript.GetStageAnswerBits(stageNumber);
			
			float correctAnswers = 0.0f;
			
	        byte bit1 = 0x01;
	        byte bit2 = 0x02;
	        byte bit3 = 0x04;
	        byte bit4 = 0x08;
	        byte bit5 = 0x10;
	        byte bit6 = 0x20;
	        byte bit7 = 0x40;
	        byte bit8 = 0x80;
	        
	        byte[] bits = { bit1, bit2, bit3, bit4, bit5, bit6, bit7, bit8 };
	        
        
       
	        // Counts how many of the 8 answer bits are set. For example, 0x0B has three bits set
	        // and gives a fill of 0.375.
	        for (int j=0; j<8; j++){
				if ((answerBits & bits[j]) == bits[j]){
					correctAnswers += 1.0f;
				}
			}
			
			progress_mid.fillAmount = correctAnswers / 8.0f;
		}
		else{
			// User stages hide the author and skip the progress calculation.
			gameObject_author.SetActive(false);
		}
		
		// The name is shown only for user or downloaded stages.
		gameObject_stageName.SetActive(isUserStage || isDownloadedStage);
		t_stageName.gameObject.SetActive(isUserStage || isDownloadedStage);
		
			
		string stageName = stageInfoScript.getStageName(id);
    
		
		// remove "txt"
		t_stageName.text = Regex.Replace(stageName, @"\.txt$", string.Empty);

		SetStageButtonStatus();
		
		// The StageName-tagged child shows a 1-based number, so id 0 shows "1".
		foreach (Transform child in stageSelectButton.transform){
			if (child.CompareTag("StageName")){
				Text stageNumberTxt = child.gameObject.GetComponent<Text>();
				stageNumberTxt.text = (stageNumber + 1).ToString();		
			}
		}
		
		if (stageIsDownloaded)
		{
			gameObject_author.GetComponent<Text>().text = stageInfoScript.GetDownloadStageAuthor(stageNumber);	
		}
	}


	public void enableEffect()
	{
		progress_effect.enabled = true;
	}

	/// <summary>
	/// The stage must be recorded before the scene switch, so the game scene knows which stage to
	/// load.
	/// </summary>
	public void buttonPressedAction()
	{
			
		if (stageNumber != -1){
	    	stageInfoScript.setCurrentStage(stageNumber);
	    }
		
		// The scroll position is saved only when StageInfo does not report a user group.
		if (!stageInfoScript.isUserGroup()){
		    SaveScreenYPosition();
	   	}
		
    	stageInfoScript.switchScene((int)StageInfo.SCENE_ID.SCREEN_GAME, 0);
    	
	}
	
	void SaveScreenYPosition()
	{
		GameObject stageSelectView = GameObject.FindGameObjectWithTag("StageSelectView");
		if (stageSelectView != null){
			StageSelect stageSelect = stageSelectView.GetComponent<StageSelect>();
			if (stageSelect != null){
				stageSelect.SaveScrollRectPosition();
			}
			else{
				print("***** COULD NOT FIND StageSelect SCRIPT");
			}
			
		}
		else{
			print("***** COULD NOT FIND StageSelectView");
		}
	}
	
	/// <summary>
	/// Hides the button image at once. TriggerAnimation shows it again 0.15 s later and fires the
	/// "win" or "noWin" trigger.
	/// </summary>
	public void AnimateButtonOnWin(bool animateWin)
	{
		
		animTrigger = "noWin";
		
		if (animateWin){
			animTrigger = "win";
		}
		
		stageSelectButton.image.enabled = false;
		
		StartCoroutine(TriggerAnimation());
		
		
	}
	
	IEnumerator TriggerAnimation()
	{
		
		yield return new WaitForSeconds(0.15f);
		
		stageSelectButton.image.enabled = true;
		
		animator.SetTrigger(animTrigger);
		
		// A win also adds a star effect as a child and plays the star sound.
		if (animTrigger == "win"){
			GameObject winEffect = (GameObject)Instantiate(effect_star);
    	    winEffect.transform.SetParent(gameObject.transform, false);
    	    a_tap.PlayOneShot(a_star);
		
		}
		
	}
	
	/// <summary>
	/// true enters delete mode: the delete button shows, the button cannot be pressed, and the
	/// progress images are hidden. false reverses this.
	/// </summary>
	public void EnableDeleteButton(bool flag)
	{
		b_delete.gameObject.SetActive(flag);
		gameObject_stageName.SetActive(flag);
		stageSelectButton.interactable = !flag;
		
		if (flag){
			button.color = deleteColor;
			progress_back.gameObject.SetActive(false);
			progress_top.gameObject.SetActive(false);
			progress_mid.gameObject.SetActive(false);
			progress_new.gameObject.SetActive(false);
			progress_win.gameObject.SetActive(false);
					
		}
		else{
			// SetStageButtonStatus below recolors the button right after this, so its theme color
			// is what stays.
			button.color = savedColor;
			button.gameObject.SetActive(true);
			progress_back.gameObject.SetActive(true);
			progress_top.gameObject.SetActive(true);
			progress_mid.gameObject.SetActive(true);
			progress_new.gameObject.SetActive(true);
			progress_win.gameObject.SetActive(true);
			SetStageButtonStatus();
			gameObject_stageName.SetActive(true);
		}
	
	}
	
	
	/// <summary>
	/// If the StageSelectView object cannot be found, this leaves delete mode and returns.
	/// Otherwise it asks StageSelect to delete this stage number.
	/// </summary>
	public void DeletePuzzle()
	{
		StageSelect stageSelect;
		GameObject stageSelectView = GameObject.FindGameObjectWithTag("StageSelectView");		
		if (stageSelectView != null){
			stageSelect = stageSelectView.GetComponent<StageSelect>();
		}
		else{
			print("***** COULD NOT FIND StageSelectView");
			EnableDeleteButton(false);
			return;
		}
		
		stageSelect.DeleteDownloadStage(stageNumber);

		
	}
		
	
}
