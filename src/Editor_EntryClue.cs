/*
 * Drives one editor input field whose role is chosen by the isAnswer, isFilename and isAuthor
 * flags. Start connects the field's edit events, finds the letter bank on the "Editor Controller"
 * object and derives theme colors. When the user selects the field, its current text is
 * remembered. When editing ends, answers are normalised and offered to the letter bank, a changed
 * filename triggers a rename that is undone on failure, and the author becomes the preferred
 * author. Every field then asks the letter bank to refresh the completion percentage and returns
 * to the resting colors.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Text.RegularExpressions;

public class Editor_EntryClue : MonoBehaviour
{
    public bool isAnswer = false;
    public bool isFilename = false;
    public bool isAuthor = false;

    public int id;

    /// <summary>
    /// Text held before the current edit: previousWord for answers, prevFilename for the filename
    /// field. They let the letter bank replace the old answer and let a failed rename be reverted.
    /// </summary>
    private string previousWord = string.Empty;
    private string prevFilename = string.Empty;

    public InputField textField;
    private Editor_LetterBank editorLetterBankScript;

    Color color_placeHolder, color_editColor, color_stableColor;

    private void Start()
    {
        if (textField == null)
        {
            print("***** textField NOT SET FOR " + gameObject.name);
            return;
        }

        textField.onValueChange.AddListener(delegate {EditField(); });
        // The current text is read when editing ends, not when the listener is added.
        textField.onEndEdit.AddListener(delegate { EditField_End(textField.text); });

        GameObject go_editorController = GameObject.Find("Editor Controller");
        if (go_editorController == null)
        {
            print("***** go_editorController NOT OBTAINED!!!");
            return;
        }
        editorLetterBankScript = go_editorController.GetComponent<Editor_LetterBank>();
        if (editorLetterBankScript == null)
        {
            print("***** editorLetterBankScript NOT OBTAINED!!!");
            return;
        }

        ColorTheme.GradientColor currentColorTheme = ColorTheme.GetCurrentGradientColor();
        Color c_bottom = currentColorTheme.bottom;
        Color c_top = currentColorTheme.top;

        // Both colors are derived from the theme's bottom color. The placeholder is divided by
        // 1.25 at half alpha, and the resting text is divided by 2.5 and fully opaque. For
        // example, a red of 1.0 becomes 0.8 for the placeholder and 0.4 for the text.
        float float_colorOffset = 1.25f;
        color_placeHolder = new Color(c_bottom.r / float_colorOffset, c_bottom.g / float_colorOffset, c_bottom.b / float_colorOffset, 0.5f);
        color_stableColor = new Color(c_bottom.r / float_colorOffset / 2, c_bottom.g / float_colorOffset / 2, c_bottom.b / float_colorOffset / 2, 1f);
        // The text color set in the scene is kept as the color used while editing.
        color_editColor = textField.textComponent.color;

        // Author and filename fields keep their own placeholder color.
        if (isAuthor == false && isFilename == false)
        {
            textField.placeholder.color = color_placeHolder;
        }        
        textField.inputType = InputField.InputType.AutoCorrect;
        textField.textComponent.color = color_stableColor;
    }

    public void UserSelectedInputField()
    {
        // Returns if the field is already focused, so tapping it again mid-edit does not overwrite
        // the remembered previous text with partly edited text.
        if (textField.isFocused)
        {
            return;
        }
        string originalText = textField.text;
        if (isAnswer)
        {
            // on TAP
            if (textField == null)
            {
                print("***** COULD NOT GET textField!");
                return;
            }

            previousWord = originalText;
        }

        if (isFilename)
        {
            prevFilename = originalText;
            print("current filename is: " + prevFilename);
        }

        if (originalText == string.Empty)
        {
            HidePlaceholder(true);
        }
        
        // While editing, the placeholder turns white and the text uses the editing color;
        // EditField_End restores both.
        textField.placeholder.color = Color.white;
        textField.textComponent.color = color_editColor;
    }

    // if a value in the Editor word fields is changed
    void EditField()
    {
    }

    // if the Editor word fields stops becomming changed
    void EditField_End(string text)
    {
        HidePlaceholder(false);
        if (isAnswer)
        {
            // Only space characters are removed before uppercasing, so "sea horse" becomes
            // "SEAHORSE".
            string tmp = Regex.Replace(text, " ", string.Empty);
            string upperText = tmp.ToUpper();
            GetComponent<InputField>().text = upperText;
            // The letter bank gets the new answer together with the previous one; if it refuses,
            // the field is cleared.
            bool result = editorLetterBankScript.AddAnswerToLetterBank(upperText, previousWord);
            if (result == false)
            {
                ResetInputField();
            }
        }

        if (isFilename)
        {
            // An empty filename is not accepted; the previous name is put back.
            if(text == string.Empty)
            {
                print("reset name to: " + prevFilename);
                text = prevFilename;
                GetComponent<InputField>().text = prevFilename;
            }

            GameObject go_editorController = GameObject.Find("Editor Controller");
            if (go_editorController == null)
            {
                print("***** go_editorController NOT OBTAINED!!!");
                return;
            }
            EditorController editorControllerScript = go_editorController.GetComponent<EditorController>();
            if (editorControllerScript == null)
            {
                print("***** editorControllerScript NOT OBTAINED!!!");
                return;
            }

            // A rename is only attempted when the name really changed; if it fails, the field
            // shows the old name again.
            if (prevFilename != text)
            {
                bool flag = editorControllerScript.RenamePuzzleFile(text);
                if(flag == false)
                {
                    GetComponent<InputField>().text = prevFilename;
                }
            }
        }

        if (isAuthor)
        {
            EditorVariables.SetPreferredAuthor(text);
        }

        // Runs for every field role, so the displayed percentage follows every finished edit.
        editorLetterBankScript.UpdatePercentageCount();

        textField.placeholder.color = color_placeHolder;
        textField.textComponent.color = color_stableColor;
    }

    private void HidePlaceholder(bool flag)
    {
        Color color_save = textField.placeholder.color;
        textField.placeholder.color = color_save;
    }

    public void ResetInputField()
    {
        HidePlaceholder(false);
        GetComponent<InputField>().text = string.Empty;
    }
}
