/*
 * Holds eight question and eight answer InputFields and fills them from saved arrays, turning
 * "blank" into empty text. It can clear every field. It also flags empty fields by setting each
 * one's placeholder to a red "MISSING!" for 3 s, one after another.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Editor_QuestionView : MonoBehaviour {
    // Put InputFields in an array here in this order
    public InputField[] Questions;
    /// <summary>
    /// Answers[i] pairs with Questions[i]; both arrays need at least 8 elements, because Awake
    /// indexes 0 to 7.
    /// </summary>
    public InputField[] Answers;

    /// <summary>
    /// These are private copies of the first eight fields, used for filling, resetting and help;
    /// the getters return the inspector arrays instead.
    /// </summary>
    private InputField[] inputField_Questions;
    private InputField[] inputField_Answers;
    
    /// <summary>
    /// Stops at the first null and leaves the private arrays unassigned, so later calls find them
    /// null.
    /// </summary>
    void Awake() {
        if(Questions[0] == null) {
            print("*** Q1 MISSING InputField!");
            return;
        } else if(Questions[1] == null) {
            print("*** Q2 MISSING InputField!");
            return;
        } else if(Questions[2] == null) {
            print("*** Q3 MISSING InputField!");
            return;
        } else if(Questions[3] == null) {
            print("*** Q4 MISSING InputField!");
            return;
        } else if(Questions[4] == null) {
            print("*** Q5 MISSING InputField!");
            return;
        } else if(Questions[5] == null) {
            print("*** Q6 MISSING InputField!");
            return;
        } else if(Questions[6] == null) {
            print("*** Q7 MISSING InputField!");
            return;
        } else if(Questions[7] == null) {
            print("*** Q8 MISSING InputField!");
            return;
        } else if(Answers[0] == null) {
            print("*** A1 MISSING InputField!");
            return;
        } else if(Answers[1] == null) {
            print("*** A2 MISSING InputField!");
            return;
        } else if(Answers[2] == null) {
            print("*** A3 MISSING InputField!");
            return;
        } else if(Answers[3] == null) {
            print("*** A4 MISSING InputField!");
            return;
        } else if(Answers[4] == null) {
            print("*** A5 MISSING InputField!");
            return;
        } else if(Answers[5] == null) {
            print("*** A6 MISSING InputField!");
            return;
        } else if(Answers[6] == null) {
            print("*** A7 MISSING InputField!");
            return;
        } else if(Answers[7] == null) {
            print("*** A8 MISSING InputField!");
            return;
        }

        this.inputField_Questions    = new InputField[8];
        this.inputField_Questions[0] = this.Questions[0];
        this.inputField_Questions[1] = this.Questions[1];
        this.inputField_Questions[2] = this.Questions[2];
        this.inputField_Questions[3] = this.Questions[3];
        this.inputField_Questions[4] = this.Questions[4];
        this.inputField_Questions[5] = this.Questions[5];
        this.inputField_Questions[6] = this.Questions[6];
        this.inputField_Questions[7] = this.Questions[7];

        this.inputField_Answers     = new InputField[8];
        this.inputField_Answers[0]  = this.Answers[0];
        this.inputField_Answers[1]  = this.Answers[1];
        this.inputField_Answers[2]  = this.Answers[2];
        this.inputField_Answers[3]  = this.Answers[3];
        this.inputField_Answers[4]  = this.Answers[4];
        this.inputField_Answers[5]  = this.Answers[5];
        this.inputField_Answers[6]  = this.Answers[6];
        this.inputField_Answers[7]  = this.Answers[7];
    }

    /// <summary>
    /// Both arrays need at least 8 entries; "blank" marks an empty slot.
    /// </summary>
    public void InitQuestionView(string[] questions, string[] answers) {
        for(int i = 0; i < this.inputField_Questions.Length; i++) {
            if(questions[i] == "blank") {
                this.inputField_Questions[i].text = string.Empty;
                continue;
            }
            this.inputField_Questions[i].text = questions[i];
        }

        for(int i = 0; i < this.inputField_Answers.Length; i++) {
            if(answers[i] == "blank") {
                this.inputField_Answers[i].text = string.Empty;
                continue;
            }
            this.inputField_Answers[i].text = answers[i];
        }
    }

    /// <summary>
    /// Returns the inspector array, which may hold more than eight fields.
    /// </summary>
    public InputField[] GetQuestionList() {
        return this.Questions;
    }

    public InputField[] GetAnswerList() {
        return this.Answers;
    }

    /// <summary>
    /// Clears the text of all eight questions and answers.
    /// </summary>
    public void ResetQuestionView() {
        for(int i = 0; i < this.inputField_Questions.Length; i++) {
            this.inputField_Questions[i].text = string.Empty;
        }
        for(int i = 0; i < this.inputField_Answers.Length; i++) {
            this.inputField_Answers[i].text = string.Empty;
        }
    }

    // This function causes the empty letter spaces to fade out in a wave-like fashion.
    public void HandleInEditorHelp_Questions() {
        // Filled fields are skipped and the delay grows only for empty ones. Missing fields
        // therefore light up 0.025 s apart, each question before its answer.
        float spinOutSpinInTime = 0.025f;
        float delay = 0f;
        for(int i = 0; i < this.inputField_Questions.Length; i++) {
            if(inputField_Questions[i].text == string.Empty) {
                StartCoroutine(DisplayMissingItem(delay, inputField_Questions[i]));
                delay += spinOutSpinInTime;
            }
            if(inputField_Answers[i].text == string.Empty) {
                StartCoroutine(DisplayMissingItem(delay, inputField_Answers[i]));
                delay += spinOutSpinInTime;
            }
        }
    }

    private IEnumerator DisplayMissingItem(float delay, InputField inputField) {
        // already showing the warning: its reset restores the originals
        if(inputField.placeholder.GetComponent<Text>().text == "MISSING!") {
            yield break;
        }
        // The original text and colour are captured before the wait, and ResetDisplayMissingItems
        // restores them after 3 s.
        string origTxt = inputField.placeholder.GetComponent<Text>().text;
        Color origColor = inputField.placeholder.GetComponent<Text>().color;

        yield return new WaitForSeconds(delay);

        inputField.placeholder.GetComponent<Text>().text = "MISSING!";
        inputField.placeholder.GetComponent<Text>().color = new Color(0.8745098f, 0.37254903f, 0.37254903f);

        StartCoroutine(ResetDisplayMissingItems(3.0f, inputField, origColor, origTxt));
    }

    /// <summary>
    /// Puts back the placeholder text and colour captured before the warning.
    /// </summary>
    private IEnumerator ResetDisplayMissingItems(float delay, InputField inputField, Color color, string text) {
        yield return new WaitForSeconds(delay);
        inputField.placeholder.GetComponent<Text>().text = text;
        inputField.placeholder.GetComponent<Text>().color = color;
    }
}
