/*
 * Drives one letter capsule button. The capsule holds a letter and a remaining count, shows the
 * count on a text label, and on each press hands the letter to the scene's AnswerBoxController
 * while counting down. InitCapsule sets the letter, the count and the editor flag, and Start then
 * finds the answer box unless that flag is set. Presses, AddLetterToCapsule and
 * SubtractLetterFromCapsule move the count and call EnableCapsule, which hides the capsule and
 * makes its Button non-interactive at zero and shows it again when the count leaves zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CapsuleButtonBehavior : MonoBehaviour
{
    /**************************************************
		GLOBALS
	**************************************************/
	public Text gameObject_Letter_String;
	public GameObject gameObject_LetterCount;
	public GameObject gameObject_CapsuleEffect;
    public GameObject gameObject_CapsuleEffectLocation;
    private int letterCount;
	private string letterType;
	private AnswerBoxController answerBoxScript;
	public AudioSource audio_Pressed;
    public AudioClip audio_clip;
	/// <summary>
	/// Set by InitCapsule. When true, Start skips the answer-box lookup and presses are ignored, so
	/// the capsule can be shown without taking part in play.
	/// </summary>
	private bool disableForEditor;
    public Vector3 SlashOffset;

    /**************************************************
		SETUP
	**************************************************/
    void Awake()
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

        // Without the count label the remaining checks are skipped, since InitCapsule and every
        // count change write to that label.
        if (gameObject_LetterCount == null)
        {
            print("*** NO gameObject_LetterCount SET TO CAPSULE BUTTON!");
            return;
        }

        // The missing-effect warning is only printed outside the editor scene; if no StageInfo was
        // found, no warning is printed at all.
        if (local_stageInfo != null && local_stageInfo.GetCurrentScene() != (int)StageInfo.SCENE_ID.SCREEN_EDITOR) {
            if (gameObject_CapsuleEffect == null) {
                print("*** NO gameObject_CapsuleEffect SET TO CAPSULE BUTTON!");
            }
        }
        if (audio_Pressed == null)
        {
            print("*** COULD NOT OBTAIN audio_Pressed ASSET!");
        }
    }

    void Start()
    {
        // Relies on InitCapsule having run before Start; if Start comes first, the flag is still
        // false and the lookup runs anyway.
        if (disableForEditor)
        {
            return;
        }

        GameObject local_AnswerBox = GameObject.FindGameObjectWithTag("AnswerBox");
        if( local_AnswerBox == null ) {
            print("*** COULD NOT FIND ANSWER BOX GAME OBJECT!");
            return;
        }
        answerBoxScript = local_AnswerBox.GetComponent<AnswerBoxController>();
        if( answerBoxScript == null ) {
            print("*** COULD NOT OBTAIN AnswerBoxController SCRIPT!");
            return;
        }
    }

    /**************************************************
		INITIALIZE GLOBALS, SET UP CAPSULE
	**************************************************/
    public bool InitCapsule(string letter, int count, bool disable)
    {
        letterType = letter;
        letterCount = count;
        disableForEditor = disable;
        // Renames the object after its letter, e.g. "Letter A".
        this.gameObject.name = "Letter " + letterType;
        gameObject_LetterCount.GetComponent<Text>().text = letterCount.ToString();
        if (gameObject_Letter_String != null)
        {
            gameObject_Letter_String.text = letter;
        }

        // The label was already written from the raw value. So a count of -2 shows "-2" while the
        // stored count becomes 0 and the capsule is hidden; a count of 3 leaves the capsule shown
        // and interactive.
        if (letterCount <= 0) {
            letterCount = 0;
            EnableCapsule(false);
        }
        return true;
    }

	/**************************************************
		ACTION -- CHECK VALIDITY.. TRUE IF VALID
	**************************************************/
	public bool IsLetterValid(string letter)
	{
        return true;
    }

	/**************************************************
	 	 ACTION -- BUTTON PRESS .. answerBox add letter
	**************************************************/
	public void buttonPressedAction()
    {
        if (disableForEditor)
        {
            return;
        }

        GameObject findGO_Answer = GameObject.FindGameObjectWithTag("AnswerBox");

        // While the answer box reports it cannot take input, presses are dropped with no effect
        // and no sound. The box is looked up again on each press instead of through
        // answerBoxScript.
        bool canControl = findGO_Answer.GetComponent<AnswerBoxController>().CanControl();
        if (!canControl)
        {
            return;
        }

        // The effect is spawned before the count check, so pressing a capsule already at zero
        // still shows it but adds no letter and plays no sound. Parenting with worldPositionStays
        // false makes the -20 z offset relative to the effect location.
        GameObject go = Instantiate(gameObject_CapsuleEffect) as GameObject;
        go.transform.SetParent(gameObject_CapsuleEffectLocation.transform, false);
        go.transform.localPosition = new Vector3(0f, 0f, -20f);


        if (letterCount <= 0)
        {
            return;
        }
        // Trace for a count of 1: it drops to 0, the letter goes to the answer box, the label
        // shows 0, the capsule is hidden instead of playing "pressed", and the sound still plays.
        letterCount--;
        answerBoxScript.AddLetterToAnswer(letterType);

        gameObject_LetterCount.GetComponent<Text>().text = letterCount.ToString();

		if( letterCount <= 0 ) {
			EnableCapsule( false );
		}
        else
        {
            GetComponent<Animator>().SetTrigger("pressed");
        }

        audio_Pressed.PlayOneShot(audio_clip);
    }

    /**************************************************
		GETS
	**************************************************/
    public string GetLetterType()
    {
        return letterType;
    }

    public int GetLetterCount()
    {
        return letterCount;
    }

	/**************************************************
		ACTION -- ADD LETTER TO
	**************************************************/
	public void AddLetterToCapsule()
	{
        // Only the step from 0 to 1 shows the capsule again; e.g. 0 becomes 1 with the label and
        // button re-enabled, while 2 becomes 3 with no animation.
        if (letterCount == 0) {
			EnableCapsule(true);
		}
		letterCount++;
	
		gameObject_LetterCount.GetComponent<Text>().text = letterCount.ToString();
	}
	
	/**************************************************
		ACTION -- SHOW OR HIDE THE CAPSULE
	**************************************************/
	private void EnableCapsule(bool flag)
	{
		if( !flag ) {
			GetComponent<Animator>().SetTrigger("hide");
		} else {
			GetComponent<Animator>().SetTrigger("show");
		}
		gameObject_LetterCount.GetComponent<Text>().enabled = flag;
        this.gameObject.GetComponent<Button>().interactable = flag;
    }

    /// <summary>
    /// Clears the Animator's "pressed" parameter as a bool.
    /// </summary>
    public void buttonPressedAction_Disable()
    {
        GetComponent<Animator>().SetBool("pressed", false);

    }

	/**************************************************
		ACTION -- Swap
	**************************************************/
	public void Swap()
	{
		GetComponent<Animator>().SetTrigger("swap");
	}

	/**************************************************
		ACTION -- Spawn
	**************************************************/
	public void Spawn()
	{
		GetComponent<Animator>().SetTrigger("spawn");
	}

    /// <summary>
    /// Removes one letter like a press, but sends nothing to the answer box, spawns no effect and
    /// plays no sound. A count at 0 stays 0 and hides again; 2 becomes 1 with the label updated; 1
    /// becomes 0 and the capsule hides.
    /// </summary>
    public void SubtractLetterFromCapsule() {
        if (letterCount <= 0) {
            letterCount = 0;
            EnableCapsule(false);
            return;
        }

        letterCount--;

        gameObject_LetterCount.GetComponent<Text>().text = letterCount.ToString();
        if (letterCount <= 0) {
            letterCount = 0;
            EnableCapsule(false);
        }
    }
}
