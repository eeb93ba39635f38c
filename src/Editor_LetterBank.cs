/*
 * Manages a bank of up to 14 unique letter capsules laid out in a 2 by 7 grid. InitLetterBank
 * builds the bank from saved letters and counts, and it is then adjusted as answers change.
 * AddAnswerToLetterBank strips diacritics and takes out the previous answer's letters. It then
 * checks that any new unique letters fit and are valid, and either raises counts on existing
 * capsules or creates new ones. RemoveAnswerFromLetterBank lowers counts and drops capsules that
 * reach zero. capsuleList and existingLetterList are appended and trimmed together, and
 * SetPositionInGrid puts capsule i at slot i, hiding the disabled placeholder under it. The class
 * also colours the completion percentage, shows error popups, and opens a help panel on a double
 * tap inside the bank view.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System.Globalization;

public class Editor_LetterBank : MonoBehaviour {

    /// <summary>
    /// These values are cast to int and passed to HandleErrorMessages, which picks the message text
    /// from them.
    /// </summary>
    public enum ERROR_ID {
        LETTER_OVERFLOW,
        INVALID_LETTER,
        FILENAME_EXISTS
    }

    /// <summary>
    /// This is the bank capacity, and it sizes capsuleLocations, locationTaken and the placeholder
    /// count. The 2 rows times 7 columns in CreateCapsuleLocations must multiply to it, and the
    /// overflow message spells out 14 separately.
    /// </summary>
    private int NUMBER_OF_LETTERS = 14;
    /// <summary>
    /// letterList and letterCountList are parallel: letterCountList[i] holds the count, as text,
    /// for letterList[i].
    /// </summary>
    private string[] letterList;
    private string[] letterCountList;
    private bool isSubmitted;
    private string shareCode;

    public Text t_percentage;
    public InputField if_author;
    public InputField if_filename;
    public GameObject gameObject_letterBank;
    public GameObject gameObject_capsule;
    public GameObject gameObject_capsule_disabled;
    public GameObject gameObject_errorMessage;
    public GameObject gameObject_LetterBankView;
    public GameObject gameObject_GameHelp;

    /// <summary>
    /// Holds the capsule GameObjects in grid order; the capsule at index i is placed at
    /// capsuleLocations[i].
    /// </summary>
    private ArrayList capsuleList;
    private Vector3[] capsuleLocations;
    private bool[] locationTaken;
    private GameObject capsule_disabled_tabs;
    /// <summary>
    /// Holds the letters that own a capsule, appended in the same order as capsuleList.
    /// </summary>
    private List<string> existingLetterList;
    /// <summary>
    /// Holds one placeholder per grid slot, in slot order, so index i sits under capsule i.
    /// </summary>
    private List<GameObject> disabledCapsulesList;

    /// <summary>
    /// These fields drive double-tap detection: tapTimer counts seconds down each frame, and
    /// tapCount resets once it runs out.
    /// </summary>
    private bool isHelpDisplayed;
    private int tapCount;
    private float tapTimer = 0.5f;
    

    /// <summary>
    /// Logs only the first unassigned inspector reference and then stops checking; it does not stop
    /// the component from running.
    /// </summary>
    void Awake() {
        if(t_percentage == null) {
            print("*** NO t_percentage SET!");
            return;
        } else if(if_author == null) {
            print("*** NO if_Author SET!");
            return;
        } else if(if_filename == null) {
            print("*** NO if_filename SET!");
            return;
        } else if(gameObject_letterBank == null) {
            print("*** NO gameObject_letterBank SET!");
            return;
        } else if(gameObject_capsule == null) {
            print("*** NO gameObject_capsule SET!");
            return;
        } else if(gameObject_capsule_disabled == null) {
            print("*** NO gameObject_capsule_disabled SET!");
            return;
        } else if(gameObject_errorMessage == null) {
            print("*** NO gameObject_errorMessage SET!");
            return;
        }
    }

    /// <summary>
    /// Must run before any add or remove call, because InitCapsules creates the lists those calls
    /// use. Only a trailing ".txt" is trimmed, so "puzzle.txt" shows as "puzzle".
    /// </summary>
    public void InitLetterBank(string[] letter, string[] letterCount, string theAuthor, string percentageComplete, 
                               string theFilename, bool theIsSubmitted, string theShareCode) {
        this.letterList      = letter;
        this.letterCountList = letterCount;
        this.shareCode       = theShareCode;
        this.isSubmitted     = theIsSubmitted;
        t_percentage.text    = percentageComplete + "%";
        if_author.text       = theAuthor;
        if_filename.text     = Regex.Replace(theFilename,"\\.txt$", string.Empty);
        
        InitCapsules();
        // This overwrites the percentage text set above with the value EditorController reports.
        UpdatePercentageCount();

        // A new file gets the preferred author and is saved straight away through
        // EditorController.
        if(EditorVariables.isFileToLoadNew()) {
            if_author.text = EditorVariables.GetPreferredAuthor();
            EditorController editorControllerScript = this.gameObject.GetComponent<EditorController>();
            if(editorControllerScript == null) {
                print("***** editorControllerScript NOT OBTAINED!!!");
                return;
            }
            editorControllerScript.SavePuzzleFile();
        }
    }
        
    private void InitCapsules() {
        // The lists are created before CreateCapsuleLocations because that method fills
        // disabledCapsulesList.
        this.capsuleList             = new ArrayList();
        this.existingLetterList      = new List<string>();
        this.disabledCapsulesList    = new List<GameObject>();
        CreateCapsuleLocations();

        for(int i = 0; i < letterList.Length; i++) {
            int count;
            // TryParse leaves count at 0 when the text is not a number, so unparsable entries are
            // skipped just like zero counts.
            int.TryParse(letterCountList[i], out count);
            if( letterList[i] == "blank" || count == 0 ) {
                continue;
            }

            AddNewCapsuleLetterToBank(letterList[i], count);
        }
    }

    /// <summary>
    /// Spreads 7 columns across the full bank width, with the leftover width divided over 6 gaps so
    /// the outer capsules touch the edges. For example, a 700 wide bank with 80 wide capsules
    /// leaves 140 over 6 gaps, giving an interval of 103.33; x runs from -310 to 310. Rows use 90%
    /// of the height with a 5% margin top and bottom. With a height of 200 and a capsule height of
    /// 60, the rows sit at y 60 and -60.
    /// </summary>
    private void CreateCapsuleLocations() {
        this.capsuleLocations = new Vector3[this.NUMBER_OF_LETTERS];
        this.locationTaken = new bool[this.NUMBER_OF_LETTERS];

        int rows = 2;
        int columns = 7;
        Rect bankRect = gameObject_letterBank.GetComponent<RectTransform>().rect;
        Rect capsuleRect = gameObject_capsule.GetComponent<RectTransform>().rect;
        float capsuleRectWidth = capsuleRect.width * gameObject_capsule.transform.localScale.x;
        float capsuleRectHeight = capsuleRect.height * gameObject_capsule.transform.localScale.y;

        float widthInterval = bankRect.width / columns;
        float heightInterval = bankRect.height / rows;
        float startingWidthPos = -bankRect.width / 2;
        float startingHeightPos = bankRect.height / 2;

        float bankWidth = bankRect.width;
        // bankWidth equals bankRect.width here, so remainingWidth is 0 and the grid starts at the
        // left edge.
        float remainingWidth = bankRect.width - bankWidth;
        float actualCapViewableWidth = capsuleRectWidth * columns;
        float remainingViewableWidth = bankWidth - actualCapViewableWidth;

        widthInterval = capsuleRectWidth + (remainingViewableWidth / (columns-1) );
        startingWidthPos += remainingWidth / 2;

        float bankHeight = bankRect.height * 0.9f;
        float remainingHeight = bankRect.height - bankHeight;
        float actualCapViewableHeight = capsuleRectHeight * rows;
        float remainingViewableHeight = bankHeight - actualCapViewableHeight;

        heightInterval = capsuleRectHeight + (remainingViewableHeight / (rows-1) );
        startingHeightPos -= remainingHeight / 2;

        int numOfLocs = this.NUMBER_OF_LETTERS;
        // This container under the bank groups the placeholders.
        capsule_disabled_tabs = new GameObject();
        capsule_disabled_tabs.transform.SetParent(this.gameObject_letterBank.transform, false);
        capsule_disabled_tabs.name = "Capsule disabled tabs";

        for(int i = 0; i < numOfLocs; i++) {
            // i%columns gives the column and i/columns gives the row, so index 9 lands in column 2
            // of row 1.
            float xPos = startingWidthPos + (i%columns) * widthInterval + (capsuleRectWidth / 2);
            float yPos = startingHeightPos - (i/columns) * heightInterval - (capsuleRectHeight / 2);
            capsuleLocations[i] = new Vector3(xPos, yPos, 0);
            locationTaken[i] = false;

            GameObject disabledCap = Instantiate(this.gameObject_capsule_disabled) as GameObject;
            disabledCap.name = "Capsule Disabled";
            // SetParent with false keeps this value as the local position inside the container.
            disabledCap.transform.position = capsuleLocations[i];

            disabledCap.transform.SetParent(this.capsule_disabled_tabs.transform, false);
            // Each placeholder is shrunk by 0.25 on x and y relative to the prefab's scale.
            disabledCap.transform.localScale -= new Vector3(0.25f, 0.25f, 0);
            this.disabledCapsulesList.Add(disabledCap);
        }
    }

    // ==============================================
    // FUNCTIONS RELATED TO ADDING TO THE LETTER BANK
    // ==============================================
    static string RemoveDiacritics(string text) {
        // Decomposes to FormD, drops non-spacing marks and recomposes, so "é" becomes "e".
        var formD = text.Normalize(NormalizationForm.FormD);
        var sb = new StringBuilder();

        foreach (char ch in formD) {
            var uc = CharUnicodeInfo.GetUnicodeCategory(ch);
            if (uc != UnicodeCategory.NonSpacingMark) {
                sb.Append(ch);
            }
        }

        return sb.ToString().Normalize(NormalizationForm.FormC);
    }

    /// <summary>
    /// Returns true when the word is unchanged or was added, and false on overflow or an invalid
    /// letter. The previous word's letters are removed before validation, so they stay removed even
    /// when this returns false.
    /// </summary>
    public bool AddAnswerToLetterBank(string word, string prevWord) {
        bool hasError = false;
        List<string> tempList = new List<string>();

        // Check if word is the same as prevWord, if so then return. Do this before removing the word.
        word = RemoveDiacritics(word);
        prevWord = RemoveDiacritics(prevWord);
        if(word == prevWord) {
            return true;
        }

        if(prevWord != string.Empty) {
            RemoveAnswerFromLetterBank(prevWord);
        }

		// send a message saying too many letters
		List<string> newLetterList = new List<string>();
		int numberOfNewLetters = 0;
        // tempList receives every character, repeats included, so counts rise once per occurrence.
        // Only letters missing from both existingLetterList and newLetterList count toward the 14.
        // A letter can never be in both lists, because newLetterList only takes letters not found
        // in existingLetterList.
        for(int i = 0; i < word.Length; i++) {
            bool wasInCapsule = false;
            string letter = word.Substring(i, 1);

            for(int e = 0; e < existingLetterList.Count; e++) {
				string existLetter = existingLetterList[e];

				if(existLetter == letter) {
					tempList.Add(letter);
					wasInCapsule = true;
					break;
				}
			}

			for(int n = 0; n < newLetterList.Count; n++) {
				string new_letter = newLetterList[n];
				if(new_letter == letter) {
					tempList.Add(letter);
					wasInCapsule = true;
					break;
				}
			}

			// add a new letter to the newLetterList
			if(wasInCapsule == false) {
				// With 13 letters already present, a word "ab" with both letters new gives 14 for
				// "a", which is allowed, and 15 for "b", which is an overflow.
				int totalNumberOfLetters = existingLetterList.Count + 1 + numberOfNewLetters;
				if(totalNumberOfLetters > NUMBER_OF_LETTERS) {
					print("-- Current total would reach: " + totalNumberOfLetters + "(" + numberOfNewLetters + " new)");
					HandleErrorMessages((int)ERROR_ID.LETTER_OVERFLOW, letter, word);
					hasError = true;
					break;
				} else {
					tempList.Add(letter);
					wasInCapsule = true;
					numberOfNewLetters++;
					newLetterList.Add(letter);
					print("+ NEW! added letter: " + letter);
				}
			}
        }

        // break out of loop for error sign
        if(hasError == false) {
            // Each letter is checked by creating a throwaway capsule for its IsLetterValid and
            // destroying it; the first invalid letter stops the check and shows a popup.
            for(int i = 0; i < tempList.Count; i++) {
                string letter = tempList[i];
                GameObject capsule = Instantiate(gameObject_capsule) as GameObject; // just for some temp testing
                CapsuleButtonBehavior capsuleScript = capsule.GetComponent<CapsuleButtonBehavior>();
                bool isValidLetter = capsuleScript.IsLetterValid(letter);
                Destroy(capsule);
                if(isValidLetter == false) {
                    hasError = true;
                    print("- invalid letter: " + letter);
                    HandleErrorMessages((int)ERROR_ID.INVALID_LETTER, letter, word);
                    break;
                }
            }
        }

        if(hasError) { // word was NOT added
            print("-- Could not add word: " + word);
            return false;
        }

        AddLettersToCapsules(tempList);
        return true;
    }

    /// <summary>
    /// Letters that already own a capsule get one more count; the first unseen letter gets a new
    /// capsule with count 1. Because that capsule joins existingLetterList at once, later repeats
    /// in the same word increment it. For example, "noon" ends as n with 2 and o with 2.
    /// </summary>
    private void AddLettersToCapsules(List<string> addToList) {
        for(int i = 0; i < addToList.Count; i++) {
            bool wasInCapsule = false;
            string letter = addToList[i];

            for(int e = 0; e < existingLetterList.Count; e++) {
                string letterInCapsule = existingLetterList[e];
                if(letterInCapsule.Contains(letter)) {
                    wasInCapsule = true;
                    bool isSuccessful = AddLetterCountToCapsule(letter);
                    if(isSuccessful == false) {
                        print("***** COULD NOT ADD LETTER FOR CAPSULE: " + letter);
                    }
                    break;
                }
            }

            // New letter, needs its own capsule
            if(wasInCapsule == false) {
                AddNewCapsuleLetterToBank(letter, 1);
            }
        }

        // This only builds a log line listing the current letters.
        string newLetterList = string.Empty;
        for(int i = 0; i < this.existingLetterList.Count; i++) {
            newLetterList += this.existingLetterList[i] + " ";
        }
        print("Current letters " + this.existingLetterList.Count + ": " + newLetterList);
    }

    /// <summary>
    /// If InitCapsule rejects the letter, the capsule is destroyed and neither list changes. On
    /// success the capsule joins both lists, is parented to the bank and the grid is laid out
    /// again.
    /// </summary>
    private bool AddNewCapsuleLetterToBank(string letter, int count) {
        GameObject capsule = Instantiate(gameObject_capsule) as GameObject;
        CapsuleButtonBehavior capsuleScript = capsule.GetComponent<CapsuleButtonBehavior>();
        bool isValid = capsuleScript.InitCapsule(letter, count, true);
        if(isValid == false) {
            print("***** Destroying attempt for: " + letter);
            Destroy(capsule);
            return false;
        }

        capsuleList.Add(capsule);
        existingLetterList.Add(letter);

        capsule.transform.SetParent(gameObject_letterBank.transform, false);
        SetPositionInGrid();
        return true;
    }

    /// <summary>
    /// Shows every placeholder and then hides those under occupied slots, so slots freed by a
    /// removal show their placeholder again. Capsules are placed by list index, so those after a
    /// removed one shift back one slot. This relies on capsuleList holding at most
    /// NUMBER_OF_LETTERS entries.
    /// </summary>
    private void SetPositionInGrid() {
        // show all the disabled capsules
        for(int b = 0; b < disabledCapsulesList.Count; b++) {
            disabledCapsulesList[b].SetActive(true);
        }

        for (int i = 0; i < capsuleList.Count; i++) {
            GameObject gameObject = (GameObject)capsuleList[i];
            gameObject.transform.localPosition = capsuleLocations[i]; 

            // hides a disabled capsule from behind an enabled capsule
            disabledCapsulesList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Matches on the letter the capsule reports; returns false when no capsule holds it.
    /// </summary>
    private bool AddLetterCountToCapsule(string letter) {
        bool wasFound = false;
        for(int i = 0; i < capsuleList.Count; i++) {
            GameObject capsule = (GameObject) capsuleList[i];
            CapsuleButtonBehavior capsuleScript = capsule.GetComponent<CapsuleButtonBehavior>();
            string capLetter = capsuleScript.GetLetterType();

            if(letter == capLetter) {
                capsuleScript.AddLetterToCapsule();
                wasFound = true;
                break;
            }
        }
        return wasFound;
    }

    // =================================================
    // FUNCTIONS RELATED TO REMOVING FROM THE LETTER BANK
    // =================================================

    private string GetLetterInCapsule(GameObject capsule) {
        // Returns null for a null capsule.
        if(capsule == null) {
            return null;
        }
        CapsuleButtonBehavior capsuleScript = capsule.GetComponent<CapsuleButtonBehavior>();
        string letter = capsuleScript.GetLetterType();
        return letter;
    }

    public int GetLetterCountInCapsule(GameObject capsule) {
        // Returns 0 for a null capsule.
        if(capsule == null) {
            return 0;
        }
        CapsuleButtonBehavior capsuleScript = capsule.GetComponent<CapsuleButtonBehavior>();
        int count = capsuleScript.GetLetterCount();
        return count;
    }

    /// <summary>
    /// Decrements the capsule's count and returns what remains.
    /// </summary>
    private int RemoveLetterInCapsule(GameObject capsule) {
        if(capsule == null) {
            print("***** COULD NOT REMOVE LETTER FROM capsule!");
            return 0;
        }

        CapsuleButtonBehavior capsuleScript = capsule.GetComponent<CapsuleButtonBehavior>();
        capsuleScript.SubtractLetterFromCapsule();
        return capsuleScript.GetLetterCount();
    }

    /// <summary>
    /// Decrements the capsule for each character of the word and skips letters that have no
    /// capsule. Capsules that reach 0 are collected and only taken out of the lists after the loop,
    /// so indexes stay valid while it runs.
    /// </summary>
    public bool RemoveAnswerFromLetterBank(string word) {
        List<GameObject> removeCapList = new List<GameObject>();
        for(int i = 0; i < word.Length; i++) {
            bool wasFound = false;
            string letter = word.Substring(i, 1);

            for(int c = 0; c < capsuleList.Count; c++) {
                GameObject capsule = (GameObject) capsuleList[c];

                if(capsule == null) {
                    print("***** capsule IS NULL!");
                    break;
                }

                string letterInCapsule = GetLetterInCapsule(capsule);
                if(letter == letterInCapsule) {
                    int count = RemoveLetterInCapsule(capsule);
                    if(count == 0) {
                        removeCapList.Add(capsule);
                        break;
                    }
                }
            }
        }

        for(int i = 0; i< removeCapList.Count; i++) {
            string letter = GetLetterInCapsule(removeCapList[i]);
            // Walks backwards so RemoveAt does not skip the next entry.
            for(int e = existingLetterList.Count - 1; e >= 0; e--) {
                if(existingLetterList != null) {
                    string existingLetter = existingLetterList[e];

                    if(existingLetter == letter) {
                        existingLetterList.RemoveAt(e);
                    }
                } else {
                    print("***** skipping because there's a null");
                }
            }
            capsuleList.Remove(removeCapList[i]);
        }

        // This re-packs the remaining capsules into the grid; the method always returns true.
        SetPositionInGrid();
        return true;
    }

    public string GetAuthor() {
        return this.if_author.text;
    }

    public string GetFilename() {
        return this.if_filename.text;
    }
        
    /// <summary>
    /// Callers get the same ArrayList this class changes, not a copy.
    /// </summary>
    public ArrayList GetCapsuleList() {
        return this.capsuleList;
    }

    public string GetShareCode() {
        return this.shareCode;
    }

    public bool GetIsSubmitted() {
        return this.isSubmitted;
    }

    public void UpdatePercentageCount() {
        EditorController editorController = this.gameObject.GetComponent<EditorController>();
        if(editorController == null) {
            print("***** editorControllerScript NOT OBTAINED!!!");
            return;
        }
            
        // int.Parse throws if the reported string is not an integer.
        string percentStr = editorController.GetPercentageCompleted();
        this.t_percentage.text = percentStr + "%";

        Color _redish = new Color(1.0f, 0.40392157f, 0.30588236f);
        Color _brownish = new Color(0.59607846f, 0.58431375f, 0.14901961f);
        Color _pinkish = new Color(1.0f, 0.3529412f, 0.4745098f);
        Color _greenish = new Color(0.6f, 0.8f, 0f);

        Color color;
        int perc = int.Parse(percentStr);
        // The colour blends from reddish toward brownish: 50 gives the midpoint, while 0 and 100
        // are overridden by pink and green.
        float lerpPerc = (perc / 100.0f);
        color = Color.Lerp(_redish, _brownish, lerpPerc);

        if(perc == 0) {
            color = _pinkish;
        } else if(perc == 100) {
            color = _greenish;
        }

        t_percentage.color = color;
    }
        
    /// <summary>
    /// Destroys the capsules from last to first while removing them, clears the letters, and shows
    /// all placeholders again.
    /// </summary>
    public void ResetLetterBank() {
        int capCount = this.capsuleList.Count;
        for(int i = capCount-1 ; i >= 0; i--) {
            GameObject capsule = (GameObject) capsuleList[i];
            Destroy(capsule);
            capsuleList.RemoveAt(i);
        }
        this.existingLetterList.Clear();
        SetPositionInGrid();
        UpdatePercentageCount();
    }

    /// <summary>
    /// For FILENAME_EXISTS the letter argument carries the file name. An unknown id leaves the
    /// message empty.
    /// </summary>
    public void HandleErrorMessages(int errID, string letter, string word) {
        string msg = string.Empty;

        switch(errID) {
            case (int)ERROR_ID.LETTER_OVERFLOW : {
                    msg = "'" + letter + "' does not fit in the Letter Bank." +
                    "\n\n" + "Only " + "14" + " unique letters are permitted to be stored.";
                    break;
                } case (int)ERROR_ID.INVALID_LETTER : {
                    msg = letter + " is not a valid letter.";   
                    break;
                } case (int)ERROR_ID.FILENAME_EXISTS : {
                    msg = "Puzzle name '" + letter + "' already exists. Choose a different name.";   
                    break;
                }
        }

        GameObject displayMessage = Instantiate(gameObject_errorMessage) as GameObject;
        if(displayMessage == null) {
            print("***** COULD NOT INSTANTIATE gameObject_errorMessage!");
            return;
        }
        // The popup is parented to this object's parent.
        displayMessage.transform.SetParent(gameObject.transform.parent.transform, false);
        Editor_Error errorScript = displayMessage.GetComponent<Editor_Error>();
        if(errorScript == null) {
            print("***** COULD NOT OBTAIN Editor_Error SCRIPT!");
        }
        errorScript.InitErrorMessage(msg);
    }

    // This function causes the empty letter spaces to fade out in a wave-like fashion.
    public void HandleInEditorHelp_Letters() {
        // Each placeholder starts 0.025 s after the previous one, so 14 slots span delays from 0
        // to 0.325 s.
        float spinOutSpinInTime = 0.025f;
        float delay = 0f;
        if(disabledCapsulesList == null) {
            return; // since EditorScreen is getting destroyed
        }
        for(int i = 0; i < disabledCapsulesList.Count; i++) {
            StartCoroutine(DisplayMissingItem(delay, disabledCapsulesList[i]));
            delay += spinOutSpinInTime;
        }
    }

    /// <summary>
    /// Loads the "Missing" prefab from Resources, attaches it to the placeholder, and destroys it 3
    /// s later.
    /// </summary>
    private IEnumerator DisplayMissingItem(float delay, GameObject emptyLetter) {
        yield return new WaitForSeconds(delay);

        GameObject missing = (GameObject) Instantiate(Resources.Load("Missing"));
        missing.transform.SetParent(emptyLetter.transform, false);

        StartCoroutine(ResetDisplayMissingItems(3.0f, missing));
    }

    private IEnumerator ResetDisplayMissingItems(float delay, GameObject missing) {
        yield return new WaitForSeconds(delay);
        Destroy(missing);
    }

    void Update() {
        CheckForDisplayHelp();
    }

    /// <summary>
    /// The first click sets tapCount to 1 and restarts the 0.5 s window; a second click inside that
    /// window opens help. tapCount only resets after the timer runs out, so further clicks in the
    /// same window also try to open help.
    /// </summary>
    private void CheckForDisplayHelp() {
        if(Input.GetMouseButtonDown(0)) {
            if(tapTimer > 0  && tapCount == 1) {
                if(isHelpDisplayed) {
                    // ignore input since help is already displayed.
                    return;
                }
                DisplayHelp();
            } else { 
                tapTimer = 0.5f;
                tapCount += 1;
            }
        }
        if(tapTimer > 0) {
            tapTimer -= 1f * Time.deltaTime;
        } else {
            tapCount = 0;
        }
    }

    /// <summary>
    /// Help opens only when the click lies inside the letter bank view, tested against Camera.main.
    /// isHelpDisplayed blocks repeats for 5 s.
    /// </summary>
    private void DisplayHelp() {
        Vector2 touchPos = Input.mousePosition;
        RectTransform rect = this.gameObject_LetterBankView.GetComponent<RectTransform>();
        if(rect == null) {
            print("***** COULD NOT GET rectTransform FOR QUESTIONS!");
            return;
        }
        bool isInLetterBank = RectTransformUtility.RectangleContainsScreenPoint(rect, touchPos, Camera.main);
        if(isInLetterBank) {
            print("text about letters");
            GameObject help = Instantiate(gameObject_GameHelp) as GameObject;
            help.transform.SetParent(gameObject_LetterBankView.transform, false);
            isHelpDisplayed = true;
            StartCoroutine(ResetHelpDisplay());
        }
    }

    private IEnumerator ResetHelpDisplay() {
        yield return new WaitForSeconds(5.0f);
        isHelpDisplayed = false;
    }
}
