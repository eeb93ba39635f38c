/*
 * Runs the puzzle editor scene. Awake finds the persistent StageInfo, records this scene as
 * current, gets the letter bank and question view components on the same object, and instantiates
 * the screen fade. Start fades in and, on the first editor visit only, opens a welcome dialog.
 * GetPercentageCompleted scores progress from the eight question and answer fields plus the
 * non-empty letter capsules. SavePuzzleFile rewrites the whole puzzle as plain text in a fixed
 * order of "#tag#" sections, using HandleReSubmission to clear the submission state when an
 * already submitted puzzle has changed.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.IO;
using UnityEngine.UI;

public class EditorController : MonoBehaviour
{
    public GameObject gameObject_screenFade;
    public GameObject gameObject_toolbar;
    public Sprite img_button_edit;

    private FadeBehavior fade;
    private Editor_LetterBank letterBankScript;
    private Editor_QuestionView questionViewScript;
    private StageInfo stageInfoScript;
    /// <summary>
    /// Every loop over the question and answer lists reads exactly this many entries, so both lists
    /// must have at least eight fields.
    /// </summary>
    private int NUMBER_OF_QUESTIONS = 8;

    private void Awake()
    {
        if(gameObject_screenFade == null)
        {
            print("****** COULD NOT FIND gameObject_screenFade FOR EDITOR!");
            return;
        }
        if(gameObject_toolbar == null)
        {
            print("****** COULD NOT FIND gameObject_screenFade FOR EDITOR!");
            return;
        }

        // StageInfo is found by name because it lives on an object that outlives individual
        // scenes.
        GameObject go_stageInfo = GameObject.Find(("LoadStageInfo"));
        if (go_stageInfo == null)
        {
            print("**** NO LoadStageInfo GAME OBJECT FOUND!");
        }
        else
        {
            stageInfoScript = go_stageInfo.GetComponent<StageInfo>();
            if (stageInfoScript == null)
            {
                print("**** stageInfoScript NOT FOUND!");
            }
        }
        stageInfoScript.currentScene = (int)StageInfo.SCENE_ID.SCREEN_EDITOR;

        // Both scripts must sit on the same GameObject as this controller; GetComponent by string
        // returns null otherwise.
        letterBankScript = this.gameObject.GetComponent("Editor_LetterBank") as Editor_LetterBank;
        questionViewScript = this.gameObject.GetComponent("Editor_QuestionView") as Editor_QuestionView;
        if (letterBankScript == null || questionViewScript == null)
        {
            print("***** puzzleScripts NOT FOUND!!!");
        }

        // The fade object is created here so that it already exists when Start asks it to fade.
        InitFade();
    }

    private void Start()
    {
        fade.Fade(false);
        InitEditor();
    }

    private void InitEditor()
    {
        // The welcome dialog appears only while StageInfo reports that the editor has not been
        // visited yet.
        if(stageInfoScript.isEditorVisited() == false)
        {
            StartCoroutine(WelcomeEditor());
        }
    }

    private void InitFade()
    {
        GameObject tempFade = (GameObject)Instantiate(gameObject_screenFade);
        fade = (FadeBehavior)tempFade.GetComponent("FadeBehavior");
    }

    public string GetPercentageCompleted()
    {
        float percentage;
        int percentageInt = 0;

        float numberOfClues = 0;
        float numberOfQuestions = 0;
        float numberOfAnswers = 0;

        // Check answers and questions
        InputField[] list_questions = questionViewScript.GetQuestionList();
        InputField[] list_answers = questionViewScript.GetAnswerList();
        // A field counts when its text is non-empty; whitespace-only text still counts.
        for (int i = 0; i < NUMBER_OF_QUESTIONS; i++)
        {
            // question
            InputField tmp_questionInputField = list_questions[i];
            string t_question = tmp_questionInputField.text;
            if (!(t_question == string.Empty || t_question.Length == 0)) { numberOfQuestions++; }

            // answer
            InputField tmp_answerInputField = list_answers[i];
            string t_answer = tmp_answerInputField.text;
            // Empty answers are skipped; questions and answers are counted independently, so a
            // question without an answer still scores.
            if (t_answer == string.Empty || t_answer.Length == 0) { continue; }
            numberOfAnswers++;
        }

        // Check letter bank
        ArrayList letterCapsuleList = letterBankScript.GetCapsuleList();
        if (letterCapsuleList != null)
        {
            for(int i = 0; i < letterCapsuleList.Count; i++)
            {
                GameObject tmp_capsuleButton = (GameObject) letterCapsuleList[i];
                if(tmp_capsuleButton != null)
                {
                    // A capsule counts as one clue when it holds at least one letter, whatever its
                    // letter type.
                    int letterCount = letterBankScript.GetLetterCountInCapsule(tmp_capsuleButton);
                    if(letterCount > 0)
                    {
                        numberOfClues++;
                    }
                }
            }
        }

        // calculate
        percentage = (numberOfAnswers * 12 + numberOfQuestions * 12 + numberOfClues) / (8 * 12 + 8 * 12 + 14) * 100;
        // The formula above gives each question and each answer a weight of 12 and each filled
        // capsule a weight of 1, out of 8*12 + 8*12 + 14 = 206. Example: 4 questions, 4 answers
        // and 0 clues give 96/206*100 = 46.6, which is truncated to 46. The result is 100 only
        // when everything is filled.
        percentageInt = (int)percentage;
        return percentageInt.ToString();
    }

    IEnumerator WelcomeEditor()
    {
        // The one-second wait lets the fade-in run before the dialog appears.
        yield return new WaitForSeconds(1.0f);
        // Trigger welcome dialog box

        stageInfoScript.SetEditorVisited(true);
        // The visited flag is saved before the dialog is shown, so the welcome appears only once
        // even if the scene is left right away.
        stageInfoScript.Save();

        GameObject go_dialogBox_welcome = (GameObject)Instantiate(Resources.Load("Dialog Box"));
        go_dialogBox_welcome.transform.SetParent(gameObject.transform.parent, false);
        go_dialogBox_welcome.name = "Dialog Box - Welcom to the Editor";

        go_dialogBox_welcome.GetComponent<DialogBoxScript>().InitDialogBox(
            ("Welcome Puzzle Master"),
            ("Now you are the puzzle master!\n\n" + "Create unique puzzles and share it with your friends! Completed puzzles can also be accessed through the main game."),
            "Let's make puzzles!",
             null);

        // The left button's listener does nothing; any closing behaviour comes from
        // DialogBoxScript itself.
        go_dialogBox_welcome.GetComponent<DialogBoxScript>().button_l.onClick.AddListener(() => 
        {
            return;
        });
        go_dialogBox_welcome.GetComponent<DialogBoxScript>().AddImageToButton(true, img_button_edit);
    }

    public void ResetPuzzleFile()
    {
        questionViewScript.ResetQuestionView();
        letterBankScript.ResetLetterBank();
    }

    /*
     * Return true if rename is successful
     */
    public bool RenamePuzzleFile(string newName)
    {
        // The rename is delegated to the ReadFile component on this GameObject. On success the
        // puzzle is rewritten at once; on failure a filename-exists error is shown.
        bool flag = gameObject.GetComponent<ReadFile>().RenamePuzzleFile(newName);
        if(flag)
        {
            SavePuzzleFile();
        }
        else
        {
            letterBankScript.HandleErrorMessages((int)Editor_LetterBank.ERROR_ID.FILENAME_EXISTS, newName, string.Empty);
        }
        return flag;
    }

    public void SavePuzzleFile()
    {
        // Once saved, the puzzle is no longer treated as new.
        EditorVariables.isNew = false;
        string saveFolderPath = EditorVariables.GetPuzzleFilePath();
        string savePath = saveFolderPath + "/" + EditorVariables.GetPuzzleFilename();
        // Guarantees the .txt extension so the select screen's file scan picks the file up.
        if(!savePath.Contains(".txt"))
        {
            savePath += ".txt";
            print("savePath: " + savePath);
        }

        // Creates an empty file first, so the following WriteAllText and AppendAllText calls
        // always have a target.
        if (!File.Exists(savePath))
        {
            print("***** File does not exist - creating: " + savePath);
            FileStream file = File.Create(savePath);
            file.Close();
        }

        // Progress, submission state and share code are read before the file is cleared, because
        // HandleReSubmission and the score read the live fields, not the file.
        string tmp_percentage = GetPercentageCompleted();
        bool tmpSubmitted = letterBankScript.GetIsSubmitted();
        string tmpShareCode = letterBankScript.GetShareCode();

        bool isResubmission = false;
        // A changed submitted puzzle is saved as unsubmitted with an empty share code, so it has
        // to be submitted again to be shared.
        if(tmpSubmitted)
        {
            // if puzzle is resubmitted but when the shared one is different - it is a new submission
            isResubmission = HandleReSubmission();
            if (isResubmission)
            {
                tmpSubmitted = false;
                tmpShareCode = string.Empty; // will generate a new share code when being re-submitted
            }
        }

        // name
        File.WriteAllText(savePath, string.Empty);
        // WriteAllText with an empty string truncates the file first; every section after it is
        // appended in a fixed order, each with a "#tag#" header and followed by a blank line.
        string t = "#Pokami#\n";
        File.AppendAllText(savePath, t);

        t = "#Clue Word#\n\n";
        File.AppendAllText(savePath, t);

        // id
        t = "#id#" + "\n";
        File.AppendAllText(savePath, t);
        // The id falls back to the current editor filename when the letter bank has none; the
        // anchored regex removes only a trailing ".txt". For example, "Edit file 4.txt" becomes
        // "Edit file 4".
        string tmpFileName = letterBankScript.GetFilename();
        if (tmpFileName == string.Empty)
        {
            tmpFileName = EditorVariables.GetPuzzleFilename();
        }
        tmpFileName = Regex.Replace(tmpFileName, "\\.txt$", string.Empty);
        t = tmpFileName + "\n\n";
        File.AppendAllText(savePath, t);

        // author
        t = "#author#" + "\n";
        File.AppendAllText(savePath, t);
        t = letterBankScript.GetAuthor() + "\n\n";
        File.AppendAllText(savePath, t);

        // group
        t = "#group#" + "\n";
        File.AppendAllText(savePath, t);
        // The group section always holds this fixed text.
        t = "to be determined" + "\n\n";
        File.AppendAllText(savePath, t);

        // percentage
        t = "#percentage#" + "\n";
        File.AppendAllText(savePath, t);
        t = tmp_percentage + "\n\n";
        File.AppendAllText(savePath, t);

        // letter bank
        t = "#letter bank#" + "\n";
        File.AppendAllText(savePath, t);
        // Exactly 14 letter and count line pairs are written; capsules that are missing from the
        // list are padded as "blank" and "0", so the section length stays fixed.
        int totalCapsules = 14;
        ArrayList capsuleList = letterBankScript.GetCapsuleList();
        for (int i = 0; i < totalCapsules; i++)
        {
            if (capsuleList.Count <= i)
            {
                string tmpLetter = "blank";
                t = tmpLetter + "\n";
                File.AppendAllText(savePath, t);
                string tmpLetterCount = "0";
                t = tmpLetterCount + "\n";
                File.AppendAllText(savePath, t);
            }
            else
            {
                GameObject go_capsuleButton = (GameObject)capsuleList[i];
                CapsuleButtonBehavior capsuleButtonScript = go_capsuleButton.GetComponent<CapsuleButtonBehavior>();
                if (capsuleButtonScript == null)
                {
                    print("***** CapsuleButtonBehavior COULD NOT BE OBTAINED");
                    // A capsule without CapsuleButtonBehavior ends the letter bank early with an
                    // error marker, leaving fewer than 14 pairs in the file.
                    File.AppendAllText(savePath, "-- error --");
                    break;
                }
                string tmpLetter = capsuleButtonScript.GetLetterType();
                string letter;
                // An empty letter type is stored as "blank", the same token used for padding.
                if(tmpLetter == string.Empty)
                {
                    letter = "blank";
                }
                else
                {
                    letter = tmpLetter;
                }
                t = letter + "\n";
                File.AppendAllText(savePath, t);
                int letterCount = capsuleButtonScript.GetLetterCount();
                t = letterCount + "\n";
                File.AppendAllText(savePath, t);
            }
        }
        t = "\n";
        File.AppendAllText(savePath, t);

        InputField[] list_questions = questionViewScript.GetQuestionList();
        InputField[] list_answers = questionViewScript.GetAnswerList();


        // questions
        t = "#questions#" + "\n";
        File.AppendAllText(savePath, t);
        for (int i = 0; i < NUMBER_OF_QUESTIONS; i++)
        {
            // question
            InputField tmp_questionInputField = list_questions[i];
            string t_question = tmp_questionInputField.text;
            // Empty questions and answers are written as "blank", so every field occupies exactly
            // one line.
            if (t_question == string.Empty || t_question.Length == 0) { t = "blank" + "\n"; }
            else { t = t_question + "\n"; }
            File.AppendAllText(savePath, t);
        }
        t = "\n";
        File.AppendAllText(savePath, t);

        // answers
        t = "#answers#" + "\n";
        File.AppendAllText(savePath, t);
        for (int i = 0; i < NUMBER_OF_QUESTIONS; i++)
        {
            // answer
            InputField tmp_answerInputField = list_answers[i];
            string t_answer = tmp_answerInputField.text;
            if (t_answer == string.Empty || t_answer.Length == 0) { t = "blank" + "\n"; }
            else { t = t_answer + "\n"; }
            File.AppendAllText(savePath, t);
        }
        t = "\n";
        File.AppendAllText(savePath, t);

        //submitted
        string tmp_submitted = "0";
        // Submission state is stored as "1" or "0".
        if (tmpSubmitted) { tmp_submitted = "1"; }
        t = "#submitted#" + "\n";
        File.AppendAllText(savePath, t);
        t = tmp_submitted + "\n\n";
        File.AppendAllText(savePath, t);


        //folder id
        t = "#folderID#" + "\n";
        File.AppendAllText(savePath, t);
        // The share code is written under the folderID tag and is empty after a re-submission
        // reset.
        t = tmpShareCode + "\n\n";
        File.AppendAllText(savePath, t);     
    }

    private bool HandleReSubmission()
    {
        // Gets the copy of the puzzle recorded at its last submission; null means it was never
        // submitted, so there is nothing to compare.
        PuzzleDataContent savedData = gameObject.GetComponent<ReadFile>().Editor_GetSubmittedDataCopy(); // is this file already submitted
        if(savedData == null)
        {
            // never submitted
            return false;
        }
        bool flag = false;

        // test they are the same
        // check filename && author
        string editName = letterBankScript.GetFilename() + ".txt";
        // A true result means the edit differs from the submitted copy. The file name compared
        // includes ".txt" because savedData.fileName is compared against the name with the
        // extension added.
        string editAuthor = letterBankScript.GetAuthor();
        if(savedData.fileName != editName)
        {
            print("Files Differ: " + savedData.fileName + " != " + editName);
            return true;
        }
        else if(savedData.author != editAuthor)
        {
            print("Files Differ: " + savedData.author + " != " + editAuthor);
            return true;
        }

        // check completion
        string tmp_percentage = GetPercentageCompleted();
        // The percentage string always comes from an int, so Parse succeeds; anything under 100 is
        // treated as changed.
        int tmp_percentage_int = int.Parse(tmp_percentage);
        if(tmp_percentage_int < 100)
        {
            print("Files Differ: " + tmp_percentage_int + "%");
            return true;
        }
        InputField[] list_questions = questionViewScript.GetQuestionList();
        InputField[] list_answers = questionViewScript.GetAnswerList();

        // check questions
        for (int i = 0; i < NUMBER_OF_QUESTIONS; i++)
        {
            // Questions are compared as raw text, position by position, against the submitted
            // copy; the first mismatch returns true.
            InputField tmp_questionInputField = list_questions[i];
            string t_question = tmp_questionInputField.text;
            if(savedData.questions[i] != t_question)
            {
                print("Files Differ: " + savedData.questions[i] + " != " + t_question);
                return true;
            }
        }

        // check answer
        for (int i = 0; i < NUMBER_OF_QUESTIONS; i++)
        {
            InputField tmp_answerInputField = list_answers[i];
            string t_answers = tmp_answerInputField.text;
            if (savedData.answers[i] != t_answers)
            {
                print("Files Differ: " + savedData.answers[i] + " != " + t_answers);
                return true;
            }
        }

        print("Files Differ: " + flag);
        // flag is still false at this point, so identical content counts as no change and keeps
        // the existing submission and share code.
        return flag;
    }
}
