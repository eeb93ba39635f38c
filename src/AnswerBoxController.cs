/*
 * Keeps the typed answer in a UI Text and drives the box around it. Letters arrive through
 * AddLetterToAnswer, which appends the letter, updates the letter count, and asks the question
 * view whether the text now matches. A match switches to the correct colour, turns off the clear
 * and delete controls, notifies the hint alert, and clears the box one second later. Deleting
 * removes the last character and hands it back to the letter bank, which keeps the answer text and
 * the bank in step. canControl is false during that one-second window and is reported by
 * CanControl.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;


public class AnswerBoxController : MonoBehaviour
{
    public GameObject gameObject_answerField;
    public GameObject gameObject_letterCount;
    public GameObject gameObject_clearAnswer;

    public GameObject gameObject_TypeAnswer;    // so it can turn off / on!

    private Text answerText;
    private Text letterCountText;

    private AnswerBoxController answerBoxScript;
    private QuestionViewController questionViewScript;
    private LetterBankController letterBankScript;


    public Animator clearButton;

    /// <summary>
    /// Text colours: correctResponse marks a solved answer, and incorrectResponse is the normal
    /// colour restored whenever the box is cleared. Awake builds both from 0-255 channel values
    /// divided by 255.
    /// </summary>
    Color correctResponse;
    Color incorrectResponse;

    // ////////////////////////////
    public HintAlert hintAlert;

    // ////////////////////////////
    private bool canControl = true;             // used to EDIT the answer box


    /// <summary>
    /// Caches the two Text components and builds the colours; any unassigned inspector reference
    /// stops it before those steps run.
    /// </summary>
    private void Awake()
    {
        if (gameObject_answerField == null)
        {
            print("*** ANSWER FIELD GAME OBJECT MISSING!");
            return;
        }

        if (gameObject_letterCount == null)
        {
            print("*** LETTER COUNT GAME OBJECT MISSING!");
            return;
        }
        if (gameObject_clearAnswer == null)
        {
            print("*** CLEAR ANSWER GAME OBJECT MISSING!");
            return;
        }
        if (clearButton == null)
        {
            print("*** clearButton GAME OBJECT MISSING!");
            return;
        }
        if (gameObject_clearAnswer == null)
        {
            print("*** animator GAME OBJECT MISSING!");
            return;
        }

        answerText = gameObject_answerField.GetComponent<Text>();
        letterCountText = gameObject_letterCount.GetComponent<Text>();

        correctResponse = new Color(174f/255f, 229f/255f, 110f/255f);
        incorrectResponse = new Color(255f/255f, 196f/255f, 26f/255f);
    }

    /// <summary>
    /// answerBoxScript is found by the AnswerBox tag, so it is whichever controller carries that
    /// tag. The question view and the letter bank both come from the GameController-tagged object.
    /// Any missing piece stops Start before the box is reset.
    /// </summary>
    private void Start()
    {
        GameObject answerBoxObj = GameObject.FindGameObjectWithTag("AnswerBox");
        if (answerBoxObj == null)
        {
            print("*** COULD NOT FIND ANSWER BOX GAME OBJECT!");
            return;
        }

        answerBoxScript = answerBoxObj.GetComponent<AnswerBoxController>();

        if (answerBoxScript == null)
        {
            print("*** COULD NOT OBTAIN AnswerBoxController SCRIPT!");
            return;
        }


        GameObject gameControllerObj = GameObject.FindGameObjectWithTag("GameController");
        if (gameControllerObj == null)
        {
            print("*** COULD NOT FIND GAME CONTROLLER GAME OBJECT!");
            return;
        }
        questionViewScript = gameControllerObj.GetComponent<QuestionViewController>();
        if (questionViewScript == null)
        {
            print("*** COULD NOT OBTAIN questionViewScript SCRIPT!");
            return;
        }

        letterBankScript = gameControllerObj.GetComponent<LetterBankController>();

        if (letterBankScript == null)
        {
            print("*** COULD NOT OBTAIN LetterBankController SCRIPT!");
            return;
        }

        ClearAnswer();

        SetLetterCount();
    }

    // used to add letter to answer - could be from Letter Bank, Keyboard, etc.
    public void AddLetterToAnswer(string letter)
    {
        answerText.text = answerText.text + letter;

        // set LETTER COUNT
        SetLetterCount();

        // CHECK TO SEE IF EQUALS THE CORRECT ANSWER?
        bool isAnswerCorrect = questionViewScript.CheckForCorrectAnswer(answerText.text);

        // Every mismatch, including an unfinished prefix, lights the clear button and hides the
        // type-answer console. For example, typing C toward CAT already does this, and both stay
        // that way until ClearAnswer runs.
        if (isAnswerCorrect == true)
        {
            // SOLVED, call PUZZLE SOLVED STUFF
            SetCorrectAnswer();
        }
        else
        {
            clearButton.SetBool("on", true);

            // turn off the TYPE ANSWER console
            gameObject_TypeAnswer.SetActive(false);    // so it can turn off / on!

        }
    }

    // deletes the letter - if it's not empty & adds back to capsule bank
    public void DeleteLetterToAnswer()
    {
        if (answerText.text == string.Empty)
            return;

        // The last character goes back to the bank before the text is shortened, so each letter is
        // returned once; for example, CAT returns T and leaves CA.
        char c = answerText.text[answerText.text.Length - 1];

        letterBankScript.AddLetterToCapsule(c.ToString());

        // ADD LETTER BACK TO LETTER CAPSULE!

        answerText.text = answerText.text.Substring(0, answerText.text.Length - 1);

        // set LETTER COUNT
        SetLetterCount();
    }

    // deletes the answer - calls DeleteLetterToAnswer until completed
    public void DeleteAnswer()
    {
        // Each call removes one character, so the loop ends. ClearAnswer afterwards restores the
        // default colour and the type-answer console, which the per-letter deletes leave alone.
        while (answerText.text.Length > 0)
        {
            DeleteLetterToAnswer();
        }

        ClearAnswer();
    }

    // this is strictly for UI purposes and no letter capsule controll
    public void ClearAnswer()
    {
        // set color for the purposes of UI - CLEARING ANSWER
        answerText.color = incorrectResponse;

        // Only the text is emptied; letters in it are not returned to the bank, so it suits a
        // solved answer or an empty box rather than a partial one.
        answerText.text = string.Empty;

        // set animation - turn OFF
        clearButton.SetBool("on", false);

        letterCountText.enabled = false;

        // turn ON
        gameObject_TypeAnswer.SetActive(true);    // so it can turn off / on!

    }

    // handles Letter Count
    private void SetLetterCount()
    {
        // just sets letter count - DOES NOT HANDLE UI SHOWING AND HIDING!
        letterCountText.text = "Letter Count:  " + answerText.text.Length.ToString();


        // The delete button follows whether any letter is present. For example, length 3 enables
        // it and shows the count, while length 0 disables it, hides the count and turns the clear
        // animation off.
        bool deleteButtonFlag = false;

        if (answerText.text.Length > 0)
        {
            deleteButtonFlag = true;

            // set it to active
            letterCountText.enabled = true;
        }
        else
        {
            clearButton.SetBool("on", false);

            letterCountText.enabled = false;
        }

        SetDeleteButton(deleteButtonFlag);
    }

    // ////////////////////////////////////////////////////////

    // if the ANSWER is CORRECT - call this
    public void SetCorrectAnswer()
    {
        // canControl stays false for the one second that ResetAnswerBox waits, and CanControl
        // reports this to callers.
        canControl = false;

        // set to correct
        answerText.color = correctResponse;

        // clear out PX
        clearButton.SetBool("on", false);

        // set delete button to OFF
        SetDeleteButton(false);


        // The box is cleared by the coroutine rather than here, so the solved answer stays visible
        // in the correct colour for one second.
        StartCoroutine(ResetAnswerBox());

        // set determine if next hint is available
        hintAlert.DidGetAnswer();
    }

    IEnumerator ResetAnswerBox()
    {
        yield return new WaitForSeconds(1f);

        canControl = true;
        ClearAnswer();
    }

    public bool CanControl()
    {
        return canControl;
    }

    // if 0 - disable DELETE BUTTON
    private void SetDeleteButton(bool flag)
    {
        // The delete button is looked up by tag on every call; when no CapsuleDelete object
        // exists, the call does nothing and logs nothing.
        GameObject obj = GameObject.FindGameObjectWithTag("CapsuleDelete");

        if (obj == null)
        {
            return;
        }

        CapsuleDeleteButtonBehavior script = obj.GetComponent<CapsuleDeleteButtonBehavior>();

        if (script == null)
        {
            print("*** COULD NOT OBTAIN CapsuleDeleteButtonBehavior SCRIPT!");
            return;
        }

        // DISABLE / ENABLE
        script.EnableDeleteButton(flag);
    }


    /// <summary>
    /// Counts the characters in the current answer, the same value shown as the letter count.
    /// </summary>
    public int GetLetterCount()
    {
        return answerText.text.Length;
    }
}
