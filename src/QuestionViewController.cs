/*
 * Runs an eight-clue word puzzle screen: it shows the clues, tracks solved rows in a one-byte
 * mask, hands out letter hints, reveals answers and keeps the play timer. Awake caches the per-row
 * scene objects and colours, and InitQuestionView must run before any method that loops over
 * questionList. RevealAnswersForInCompletePuzzles then replays saved progress through
 * SetCorrectAnswer and AddHint. Each answer that is typed, hinted to full length, revealed or
 * restored passes through SetCorrectAnswer, which sets its bit, starts the win sequence when the
 * mask reaches 255, and saves hint count, bits and timer through StageInfo. Update advances the
 * timer and watches for a double tap that shows a help overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;

public class QuestionViewController : MonoBehaviour
{
	/// <summary>
	/// Starts at 2; Awake adds the stage's extra hints, and AddHint raises it to 999 for unlimited
	/// hints.
	/// </summary>
	private int hintMax = 2;
	
	/// <summary>
	/// One bit per clue row, row i holding 1 &lt;&lt; i, so all eight rows solved gives
	/// 1+2+4+...+128 = 255.
	/// </summary>
	private byte ANSWERED_1 = 1;
	private byte ANSWERED_2 = 2;
	private byte ANSWERED_3 = 4;
	private byte ANSWERED_4 = 8;
	private byte ANSWERED_5 = 16;
	private byte ANSWERED_6 = 32;
	private byte ANSWERED_7 = 64;
	private byte ANSWERED_8 = 128;
	
	/// <summary>
	/// Indexed by row; the per-row object arrays hold eight entries, so questionList and answerList
	/// must not be longer than eight.
	/// </summary>
	private string[] questionList;
	private string[] answerList;
	/// <summary>
	/// True once a row's clue is greyed or its answer revealed; such rows are skipped by answer
	/// matching and by hints.
	/// </summary>
	private bool[] solvedList;
	
	private GameObject[] gameObject_Numerics;
	private GameObject[] gameObject_Questions;
	private GameObject[] gameObject_Answers;
	private GameObject[] gameObject_Hints;
	
	private int hintCount;
	
	private Color color_clue_idle;
	private Color color_clue_solved;
	private Color color_answer_hinted;
	private Color color_answer_solved;
	private Color color_answer_revealed;
	private Color color_hint;
	
	/// <summary>
	/// Seconds left in the double-tap window; it counts down every frame.
	/// </summary>
	private float tapTimer = 0.5f;
	
	/// <summary>
	/// Only SetCorrectAnswer adds to this field; the local of the same name in
	/// RevealAnswersForInCompletePuzzles is separate, so restored bits reach it through
	/// SetCorrectAnswer.
	/// </summary>
	private byte answeredBits = 0;
	
	public GameObject[] Numerics;
	public GameObject[] Questions;
	public GameObject[] Answers;
	public GameObject[] Hint;
	
	public GameObject winConffetti;
	public GameObject winMessage;
	public GameObject replayBillboard;
	
	public AudioSource au_correctAnswer;
	public AudioSource au_showHints;
	
	public AudioClip audio_clip_correctAnswer;
	public AudioClip audio_clip_showHint;
	
	public GameObject gameObject_screenFade;
	public GameObject gameObject_toolBar;
	public AnswerBoxController answerBoxController;
	
	public GameObject part_correctAnswer;
	public GameObject gameObject_QuestionsView;
	
	public GameObject gameObject_GameHelp;
	
	private FadeBehavior fade;
	
	private bool gameIsWon = false;
	private bool isUserPuzzle = false;
	private bool isPuzzleFromEditor = false;
	
	private bool replayBillboardGotDisplayed = false;
	
	public HintAlert hintAlert;
	
	public float timer = 0.0f;
	private string timerFormatted;
	private TimeSpan timeElapsed;
	
	private bool gameIsPaused = false;
	
	private bool isHelpDisplayed = false;
	
	private int tapCount = 0;
	
	/// <summary>
	/// Any missing reference logs and returns early, leaving the cached arrays and colours unset
	/// and hintMax without the stage bonus. Numerics is not checked.
	/// </summary>
	private void Awake()
	{
		if(winConffetti == null)
		{
			print("*** MISSING winConffetti GAMEOBJECT!");
			return;
		}
		
		if(winMessage == null)
		{
			print("*** MISSING winMessage GAMEOBJECT!");
			return;
		}
		
		if(replayBillboard == null)
		{
			print("*** MISSING replayBillboard GAMEOBJECT!");
			return;
		}
		
		if(gameObject_toolBar == null)
		{
			print("*** MISSING gameObject_toolBar GAMEOBJECT!");
			return;
		}
		
		if(Questions[0] == null)
		{
			print("*** Q1 MISSING GAMEOBJECT!");
			return;
		}
		if(Questions[1] == null)
		{
			print("*** Q2 MISSING GAMEOBJECT!");
			return;
		}
		if(Questions[2] == null)
		{
			print("*** Q3 MISSING GAMEOBJECT!");
			return;
		}
		if(Questions[3] == null)
		{
			print("*** Q4 MISSING GAMEOBJECT!");
			return;
		}
		if(Questions[4] == null)
		{
			print("*** Q5 MISSING GAMEOBJECT!");
			return;
		}
		if(Questions[5] == null)
		{
			print("*** Q6 MISSING GAMEOBJECT!");
			return;
		}
		if(Questions[6] == null)
		{
			print("*** Q7 MISSING GAMEOBJECT!");
			return;
		}
		if(Questions[7] == null)
		{
			print("*** Q8 MISSING GAMEOBJECT!");
			return;
		}
		if(Answers[0] == null)
		{
			print("*** A1 MISSING GAMEOBJECT!");
			return;
		}
		if(Answers[1] == null)
		{
			print("*** A2 MISSING GAMEOBJECT!");
			return;
		}
		if(Answers[2] == null)
		{
			print("*** A3 MISSING GAMEOBJECT!");
			return;
		}
		if(Answers[3] == null)
		{
			print("*** A4 MISSING GAMEOBJECT!");
			return;
		}
		if(Answers[4] == null)
		{
			print("*** A5 MISSING GAMEOBJECT!");
			return;
		}
		if(Answers[5] == null)
		{
			print("*** A6 MISSING GAMEOBJECT!");
			return;
		}
		if(Answers[6] == null)
		{
			print("*** A7 MISSING GAMEOBJECT!");
			return;
		}
		if(Answers[7] == null)
		{
			print("*** A8 MISSING GAMEOBJECT!");
			return;
		}
		if(Hint[0] == null)
		{
			print("*** H1 MISSING GAMEOBJECT!");
			return;
		}
		if(Hint[1] == null)
		{
			print("*** H2 MISSING GAMEOBJECT!");
			return;
		}
		if(Hint[2] == null)
		{
			print("*** H3 MISSING GAMEOBJECT!");
			return;
		}
		if(Hint[3] == null)
		{
			print("*** H4 MISSING GAMEOBJECT!");
			return;
		}
		if(Hint[4] == null)
		{
			print("*** H5 MISSING GAMEOBJECT!");
			return;
		}
		if(Hint[5] == null)
		{
			print("*** H6 MISSING GAMEOBJECT!");
			return;
		}
		if(Hint[6] == null)
		{
			print("*** H7 MISSING GAMEOBJECT!");
			return;
		}
		if(Hint[7] == null)
		{
			print("*** H8 MISSING GAMEOBJECT!");
			return;
		}
		if(answerBoxController == null)
		{
			print("*** MISSING answerBoxController!");
			return;
		}
		if(au_correctAnswer == null)
		{
			print("*** MISSING au_correctAnswer AUDIO SOURCE!");
			return;
		}
		if(au_showHints == null)
		{
			print("*** MISSING au_showHints AUDIO SOURCE!");
			return;
		}
		if(gameObject_GameHelp == null)
		{
			print("*** MISSING gameObject_GameHelp GAME OBJECT!");
			return;
		}
		
		// Copies the inspector arrays into private eight-slot arrays; each inspector array needs
		// at least eight entries.
		this.gameObject_Numerics = new GameObject[8];
		this.gameObject_Numerics[0] = this.Numerics[0];
		this.gameObject_Numerics[1] = this.Numerics[1];
		this.gameObject_Numerics[2] = this.Numerics[2];
		this.gameObject_Numerics[3] = this.Numerics[3];
		this.gameObject_Numerics[4] = this.Numerics[4];
		this.gameObject_Numerics[5] = this.Numerics[5];
		this.gameObject_Numerics[6] = this.Numerics[6];
		this.gameObject_Numerics[7] = this.Numerics[7];
		
		this.gameObject_Questions = new GameObject[8];
		this.gameObject_Questions[0] = this.Questions[0];
		this.gameObject_Questions[1] = this.Questions[1];
		this.gameObject_Questions[2] = this.Questions[2];
		this.gameObject_Questions[3] = this.Questions[3];
		this.gameObject_Questions[4] = this.Questions[4];
		this.gameObject_Questions[5] = this.Questions[5];
		this.gameObject_Questions[6] = this.Questions[6];
		this.gameObject_Questions[7] = this.Questions[7];
		
		this.gameObject_Answers = new GameObject[8];
		this.gameObject_Answers[0] = this.Answers[0];
		this.gameObject_Answers[1] = this.Answers[1];
		this.gameObject_Answers[2] = this.Answers[2];
		this.gameObject_Answers[3] = this.Answers[3];
		this.gameObject_Answers[4] = this.Answers[4];
		this.gameObject_Answers[5] = this.Answers[5];
		this.gameObject_Answers[6] = this.Answers[6];
		this.gameObject_Answers[7] = this.Answers[7];
		
		this.gameObject_Hints = new GameObject[8];
		this.gameObject_Hints[0] = this.Hint[0];
		this.gameObject_Hints[1] = this.Hint[1];
		this.gameObject_Hints[2] = this.Hint[2];
		this.gameObject_Hints[3] = this.Hint[3];
		this.gameObject_Hints[4] = this.Hint[4];
		this.gameObject_Hints[5] = this.Hint[5];
		this.gameObject_Hints[6] = this.Hint[6];
		this.gameObject_Hints[7] = this.Hint[7];
		
		ColorTheme.GradientColor grad = ColorTheme.GetCurrentGradientColor();
		
		Color color_clueHintMiddle = grad.bottom;
		
		this.color_clue_idle = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f);
		
		this.color_clue_solved = new Color(180.0f / 255.0f, 180.0f / 255.0f, 180.0f / 255.0f);
		
		this.color_answer_hinted = new Color(160.0f / 255.0f, 25.0f / 255.0f, 25.0f / 255.0f);
		
		this.color_answer_solved = new Color(33.0f / 255.0f, 158.0f / 255.0f, 29.0f / 255.0f);
		
		this.color_answer_revealed = new Color(223.0f / 255.0f, 95.0f / 255.0f, 95.0f / 255.0f);
		
		float colorOffset = 1.25f;
		
		// Darkens the theme colour by dividing each channel by 1.25, e.g. 0.5 becomes 0.4; the
		// three-argument Color keeps alpha at 1.
		this.color_hint = new Color(color_clueHintMiddle.r / colorOffset, color_clueHintMiddle.g / colorOffset, color_clueHintMiddle.b / colorOffset);
		
		InitFade();
		
		GameObject stageInfoGameObject = GameObject.Find("LoadStageInfo");
		StageInfo stageInfo = null;
		
		// With no LoadStageInfo object, a StageInfo is added to this object so stage queries still
		// have a target.
		if (stageInfoGameObject == null)
		{
			print("*** COULD NOT GET STAGE INFO SCRIPT!");
			print("*** FORCING A STAGE INFO TO BE LOADED");
			stageInfo = gameObject.AddComponent<StageInfo>();
		}else
		{
			stageInfo = stageInfoGameObject.GetComponent<StageInfo>();
		}
		
		hintMax = hintMax + stageInfo.getNumberOfAdditionaHints();
		
	}
	
	private void InitFade()
	{
		if(gameObject_screenFade == null)
		{
			print("*** COULD NOT GET gameObject_screenFade!");
		}else
		{
			// The field is replaced by the scene clone, so later uses refer to the instance, not
			// the prefab.
			gameObject_screenFade = Instantiate(gameObject_screenFade) as GameObject;
			fade = gameObject_screenFade.GetComponent<FadeBehavior>();
		}
	}
	
	private void Start()
	{
		if(fade != null)
		{
			fade.Fade(false);
		}
	}
	
	/// <summary>
	/// Needs a ReadFile component on the same object. Fills every row from fresh: a "blank" clue in
	/// user or editor puzzles shows as " - ", and an answer such as "APPLE" shows "5  Letters" with
	/// a hidden "5 L" hint. answeredBits and hintCount are not touched here.
	/// </summary>
	public void InitQuestionView(string[] questions, string[] answers)
	{
		ReadFile readFile = gameObject.GetComponent<ReadFile>();
		
		isUserPuzzle = readFile.IsPuzzleUserFile();
		isPuzzleFromEditor = readFile.IsPuzzleTestFileFromEditor();
		
		questionList = questions;
		answerList = answers;
		
		solvedList = new bool[8];
		
		for (int i = 0; i < questionList.Length; i++)
		{
			string clueText = questionList[i];
			
			if(isPuzzleFromEditor || isUserPuzzle)
			{
				if(questionList[i] == "blank")
				{
					clueText = " - ";
				}
			}
			
			gameObject_Questions[i].GetComponent<Text>().text = clueText;
			gameObject_Questions[i].GetComponent<Text>().color = color_clue_idle;
			gameObject_Numerics[i].GetComponent<Text>().color = color_clue_idle;
			
			
			//THIS SHOULD BE NUMBER OF LETTERS IN THE ANSWER HINT
			gameObject_Answers[i].GetComponent<Text>().text = answerList[i].Length.ToString() + "  Letters";
			gameObject_Answers[i].GetComponent<Text>().color = color_hint;
			gameObject_Hints[i].GetComponent<Text>().text = answerList[i].Length.ToString()+ " L";
			gameObject_Hints[i].GetComponent<Text>().color = color_hint;
			gameObject_Hints[i].GetComponent<Text>().enabled = false;
			
			gameObject_Answers[i].GetComponent<Animator>().SetBool("solved", false);
			
			solvedList[i] = false;
		}
	}
	
	/// <summary>
	/// User and editor puzzles return before anything is restored. Otherwise the saved seconds are
	/// loaded first, so each save made while restoring carries them. An unfinished puzzle replays
	/// its solved rows and hints. A completed one is shown paused and greyed with the replay
	/// billboard.
	/// </summary>
	public void RevealAnswersForInCompletePuzzles(int puzzleState, bool isUnlimitedHints)
	{
		
		byte answeredBits = 0;
		int savedHintCount = 0;
		
		GameObject stageInfoGameObject = GameObject.Find("LoadStageInfo");
		StageInfo stageInfo = null;
		
		if (stageInfoGameObject == null)
		{
			print("*** COULD NOT GET STAGE INFO SCRIPT!");
			print("*** FORCING A STAGE INFO TO BE LOADED");
			stageInfo = gameObject.AddComponent<StageInfo>();
		}else
		{
			stageInfo = stageInfoGameObject.GetComponent<StageInfo>();
		}
		
		if(isPuzzleFromEditor || isUserPuzzle)
		{
			return;
		}
		
		// before the answers are replayed: each one saves the puzzle data with the timer
		timer = stageInfo.GetStageSeconds();
		
		if(puzzleState != (int)StageInfo.STAGE_STATE.COMPLETED)
		{
			if (stageInfo != null)
			{
				savedHintCount = stageInfo.GetStageHintCount ();
				answeredBits = stageInfo.GetStageAnswerBits ();
			}
			
			for (int i = 0; i < questionList.Length; i++)
			{
				byte[] qCountArray = new byte[] {ANSWERED_1, ANSWERED_2, ANSWERED_3, ANSWERED_4, ANSWERED_5, ANSWERED_6, ANSWERED_7, ANSWERED_8};
				
				// Tests each row's bit, e.g. saved bits 5 restore rows 0 and 2; fromLoad is true,
				// so no particles or sound play.
				if((answeredBits & qCountArray[i]) == qCountArray[i])
				{
					SetCorrectAnswer(i, true, false);
					
					gameObject.GetComponent<LetterBankController>().SubtractWordFromCapsule(answerList[i]);
				}
			}
			
			// Replays hints one at a time so hintCount climbs as it did in play; isFromSaveState
			// stops the first hint from blanking the answer text.
			for (int i = 0; i < savedHintCount; i++)
			{
				AddHint(isUnlimitedHints, true);
			}
			
			
		}else //IF THE puzzleState == 2, THEY SOLVED IT, BUT DIDN'T GET THE CHANCE TO NAV AWAY TO SHOW THE REPLAY BILLBOARD.
		{
			
			// Rows are greyed with DisableQuestion, not SetCorrectAnswer, so answeredBits stays 0
			// and no save or win sequence runs.
			PauseGame(true);
			
			for (int i = 0; i< questionList.Length; i++)
			{
				DisableQuestion(i);
			}
			GameObject canvasLetters = GameObject.Find("Canvas - letters");
			
			
			GameObject gameObject_replayBillboard = Instantiate(replayBillboard) as GameObject;
			gameObject_replayBillboard.transform.SetParent(canvasLetters.transform, false);
			
			// Makes SetUpStageButtonCelebrationForWin skip SetBeatStageOnExit unless it is a
			// puzzle day.
			replayBillboardGotDisplayed = true;
		}
		
		
	}
	
	/// <summary>
	/// FormD splits accented letters into a base letter plus combining marks, the marks are
	/// dropped, and FormC recomposes the rest, e.g. "café" becomes "cafe".
	/// </summary>
	private static string RemoveDiacritics(string text) 
	{
		var normalizedString = text.Normalize(NormalizationForm.FormD);
		var stringBuilder = new StringBuilder();
		
		foreach (char c in normalizedString)
		{
			var unicodeCategory = CharUnicodeInfo.GetUnicodeCategory(c);
			if (unicodeCategory != UnicodeCategory.NonSpacingMark)
			{
				stringBuilder.Append(c);
			}
		}
		return stringBuilder.ToString().Normalize(NormalizationForm.FormC);
	}
	
	/// <summary>
	/// Compares with the accent-stripped answer using exact, case-sensitive string equality. The
	/// first unsolved row that matches is solved, so a word matching two rows solves only the
	/// earlier one per call.
	/// </summary>
	public bool CheckForCorrectAnswer(string attemptedAnswer)
	{
		for (int i = 0; i < questionList.Length; i++)
		{
			
			//COMPARE AGAINST THE ACCENTED ANSWERS.
			string answer = answerList[i];
			
			//ALLOW USERS TO TYPE WITHOUT ACCENTS.
			answer = RemoveDiacritics(answer);
			
			if(attemptedAnswer == answer && solvedList[i] == false)
			{
				//WE HAVE A MATCH!
				SetCorrectAnswer(i, false, false);
				
				return true;
			}
		}
		
		//ANSWER WASN'T FOUND!
		return false;
	}
	
	/// <summary>
	/// fromReveal colours the answer as revealed and marks the row solved but leaves the clue
	/// ungreyed; otherwise DisableQuestion greys the clue and marks it solved. fromLoad skips
	/// particles and sound.
	/// </summary>
	private void SetCorrectAnswer(int answerIndex, bool fromLoad, bool fromReveal)
	{
		gameObject_Answers[answerIndex].GetComponent<Text>().text = answerList[answerIndex];
		gameObject_Hints[answerIndex].GetComponent<Text>().enabled = false;
		gameObject_Answers[answerIndex].GetComponent<Text>().color = color_answer_solved;
		
		if(fromReveal)
		{
			gameObject_Answers[answerIndex].GetComponent<Text>().color = color_answer_revealed;
			solvedList[answerIndex] = true;
		}else
		{
			DisableQuestion(answerIndex);
		}
		
		gameObject_Answers[answerIndex].GetComponent<Animator>().SetBool("solved", true);
		
		//IF WE ARE LOADING, NON OF THIS ANIMATION OR AUDIO SHOULD BE TRIGGERED.
		if(!fromLoad)
		{
			GameObject instance_part_correctAnswer = Instantiate(part_correctAnswer) as GameObject;
			instance_part_correctAnswer.transform.SetParent(Answers[answerIndex].transform, false);
			
			au_correctAnswer.PlayOneShot(audio_clip_correctAnswer);
		}
		
		
		// Adds the row's bit with addition, which relies on the bit not being set already; callers
		// skip rows that are solved or already in the mask.
		switch (answerIndex + 1)
		{
			case 1:
				answeredBits += ANSWERED_1;
				break;
			case 2:
				answeredBits += ANSWERED_2;
				break;
			case 3:
				answeredBits += ANSWERED_3;
				break;
			case 4:
				answeredBits += ANSWERED_4;
				break;
			case 5:
				answeredBits += ANSWERED_5;
				break;
			case 6:
				answeredBits += ANSWERED_6;
				break;
			case 7:
				answeredBits += ANSWERED_7;
				break;
			case 8:
				answeredBits += ANSWERED_8;
				break;
		}
		
		// Reveals also add bits, so revealing the last unsolved rows can complete the mask and
		// start the win sequence. gameIsWon stops the timer in Update.
		if(answeredBits == 255)
		{
			StartCoroutine(TriggerWinCelebrations());
			
			SetUpStageButtonCelebrationForWin();
			gameIsWon = true;
		}
		
		//LET THE TOOLBAR BUTTON KNOW THAT THIS GAME HAS A ANSWER SO IT CAN LET THE USER RESET THE PUZZLE!
		var toolBar = gameObject_toolBar.GetComponent("ButtonQuitGame") as ButtonQuitGame;
		
		if (toolBar == null)
		{
			print("*** COULD NOT GET ButtonQuitGame SCRIPT!");
		}
		toolBar.EnableResetButton();
		toolBar.gameIsWon = gameIsWon;

		hintAlert.gameIsWon = gameIsWon;

		// Saves after every correct answer, restored ones included, using the timer value current
		// at that moment.
		int currentHintCount = GetHintCount ();
		byte currentAnsweredBits = GetAnsweredBits();
		float currentElapsedSeconds = timer;	

		GameObject stageInfoObj = GameObject.Find("LoadStageInfo");
		if (stageInfoObj != null) {
			StageInfo stageInfoScript = stageInfoObj.GetComponent<StageInfo>();
			
			if (stageInfoScript != null) {
				stageInfoScript.SaveCurrentPuzzleData(currentHintCount,currentAnsweredBits,currentElapsedSeconds);
			}else{
				print("***** stageInfoScript NOT FOUND!");	
			}
		}else{
			print("***** stageInfo  NOT FOUND!");
		}
	}
	
	/// <summary>
	/// Greys the clue and its number and blocks further matching and hints for that row.
	/// </summary>
	private void DisableQuestion(int index)
	{
		gameObject_Questions[index].GetComponent<Text>().color = color_clue_solved;
		gameObject_Numerics[index].GetComponent<Text>().color = color_clue_solved;
		solvedList[index] = true;
	}
	
	/// <summary>
	/// The escape key is disabled before the 0.35 s wait. The win message gets timeElapsed as
	/// Update last computed it, which no longer changes once gameIsWon is set.
	/// </summary>
	private IEnumerator TriggerWinCelebrations()
	{		
		var toolBarScript = gameObject_toolBar.GetComponent("ButtonQuitGame") as ButtonQuitGame;
		
		if(toolBarScript == null)
		{
			print("*** COULD NOT GET ButtonQuitGame SCRIPT!");
		}else
		{
			toolBarScript.SetAllowEscapeKey(false);
		}
		
		yield return new WaitForSeconds(0.35f);
		
		GameObject winStars = Instantiate(winConffetti) as GameObject;
		winStars.transform.SetParent(gameObject.transform, false);
		
		
		// Needs an object named "Canvas - letters" in the scene to parent the message.
		GameObject canvasLetters = GameObject.Find("Canvas - letters");
		GameObject winStats = Instantiate(winMessage) as GameObject;
		winStats.transform.SetParent(canvasLetters.transform, false);
		winStats.GetComponent<WinMessageScript>().InitWinTimer(timeElapsed);
		
		//HIDE THE SELECTABLE LETTERS BANK
		gameObject.GetComponent<LetterBankController>().HideLetterBank();
		
	}
	
	private void SetUpStageButtonCelebrationForWin()
	{
		
		GameObject stageInfoObj = GameObject.Find("LoadStageInfo");
		if (stageInfoObj != null) {
			StageInfo stageInfoScript = stageInfoObj.GetComponent<StageInfo>();
			
			if (stageInfoScript != null) {
				// The stage is marked beaten on exit unless the replay billboard was shown on
				// load; on a puzzle day it is marked either way.
				if(!replayBillboardGotDisplayed)
				{
					stageInfoScript.SetBeatStageOnExit();
					
				}
				
				if(stageInfoScript.isPuzzleDay())
				{
					stageInfoScript.SetBeatStageOnExit();
				}
				
			}else{
				print("***** stageInfoScript NOT FOUND!");	
			}
		}else{
			print("***** stageInfo  NOT FOUND!");
		}
		
	}
	
	/// <summary>
	/// Each call within the limit raises hintCount by one and shows that many leading letters of
	/// every unsolved answer, e.g. "APPLE" at hintCount 2 shows "AP...". The toolbar hint text is
	/// refreshed even when the limit stops the call.
	/// </summary>
	public void AddHint(bool isUnlimitedHints, bool isFromSaveState)
	{
		if(isUnlimitedHints)
		{
			hintMax = 999;
		}
		
		if(hintCount < hintMax)
		{
			hintCount += 1;
			
			for (int i = 0; i < questionList.Length; i++)
			{
				if(solvedList[i] == false)
				{
					gameObject_Hints[i].GetComponent<Text>().enabled = true;
					
					string gameHint;
					
					bool animateHint = true;
					
					// When the hint covers the whole word, e.g. hintCount 5 for "APPLE", the row
					// is solved silently, its letters leave the bank, the typed answer is cleared
					// and no hint animation runs.
					if(answerList[i].Length <= hintCount)
					{
						gameHint = answerList[i];
						
						SetCorrectAnswer(i, true, false);
						
						gameObject.GetComponent<LetterBankController>().SubtractWordFromCapsule(answerList[i]);
						
						answerBoxController.ClearAnswer();
						
						animateHint = false;
					}else
					{
						gameHint = answerList[i].Substring(0, hintCount) + "...";
					}
					// On the first live hint the "N  Letters" label is cleared before the
					// staggered animation; needToBlank also picks the "show_hint" trigger over
					// "show_hint_no_move".
					bool needToBlank = false;
					if(hintCount == 1 && isFromSaveState == false)
					{
						needToBlank = true;
						gameObject_Answers[i].GetComponent<Text>().text = String.Empty;
					}
					
					if(animateHint)
					{
						// Staggers rows by 0.075 s each, e.g. row 3 appears after 0.225 s.
						StartCoroutine(AnimateShowHint(gameObject_Answers[i], gameHint, (i * 0.075f), needToBlank));
					}
					
				}
			}
		}
		gameObject_toolBar.GetComponent<ButtonQuitGame>().SetHintText();
	}
	
	/// <summary>
	/// Waits, then writes the hint text in the hinted colour, fires the chosen animator trigger and
	/// plays the hint sound.
	/// </summary>
	public IEnumerator AnimateShowHint(GameObject hintObject, string hintText, float waitTime, bool animateHint)
	{
		yield return new WaitForSeconds(waitTime);
		
		hintObject.GetComponent<Text>().text = hintText;
		hintObject.GetComponent<Text>().color = color_answer_hinted;
		
		if(animateHint)
		{
			hintObject.GetComponent<Animator>().SetTrigger("show_hint");
		}else
		{
			hintObject.GetComponent<Animator>().SetTrigger("show_hint_no_move");
		}
		
		
		au_showHints.PlayOneShot(audio_clip_showHint);
	}

	public byte GetAnsweredBits()
	{
		return answeredBits;
	}

	public int GetHintCount()
	{
		return hintCount;
	}
	
	/// <summary>
	/// With unlimited hints the cap is 999, so this stays large.
	/// </summary>
	public int GetHintCountRemaining()
	{
		return (hintMax - hintCount);
	}
	
	/// <summary>
	/// Clears only the count; hintMax, including any 999 set for unlimited hints, stays as it is.
	/// </summary>
	public void ResetHintCount()
	{
		 hintCount = 0;
		
		var toolBar = gameObject_toolBar.GetComponent("ButtonQuitGame") as ButtonQuitGame;
			
		if (toolBar == null)
		{
			print("*** COULD NOT GET ButtonQuitGame SCRIPT!");
		}
		
		//RESET THE CLUES  BUTTONS EYE AND HINT
		toolBar.ResetHints();
	}
	
	/// <summary>
	/// Clears the mask, restores every row to its InitQuestionView look, zeroes the timer and
	/// unpauses. hintCount and gameIsWon are left as they are; ResetHintCount clears the count
	/// separately.
	/// </summary>
	public void ResetQuestionView(bool isUnlimitedHints)
	{
		this.answeredBits = 0;
		
		for(int i = 0; i < questionList.Length; i++)
		{
			gameObject_Questions[i].GetComponent<Text>().text = (isPuzzleFromEditor || isUserPuzzle) && questionList[i] == "blank" ? " - " : questionList[i];
			gameObject_Questions[i].GetComponent<Text>().color = color_clue_idle;
			gameObject_Numerics[i].GetComponent<Text>().color = color_clue_idle;
			
			//THIS SHOULD BE NUMBER OF LETTERS IN THE ANSWER HINT
			gameObject_Answers[i].GetComponent<Text>().text = answerList[i].Length.ToString() + "  Letters";
			gameObject_Answers[i].GetComponent<Text>().color = color_hint;
			gameObject_Hints[i].GetComponent<Text>().text = answerList[i].Length.ToString()+ " L";
			gameObject_Hints[i].GetComponent<Text>().color = color_hint;
			gameObject_Hints[i].GetComponent<Text>().enabled = false;
			
			gameObject_Answers[i].GetComponent<Animator>().SetBool("solved", false);
			
			solvedList[i] = false;
		}
		
		timer = 0.0f;
		
		PauseGame(false);
	}
	
	public void PauseGame(bool flag)
	{
		 gameIsPaused = flag;
		
		hintAlert.PauseAlerts(flag);
		
	}
	
	/// <summary>
	/// The timer and timeElapsed advance only while the game is neither won nor paused; the
	/// double-tap check runs while paused, but DisplayHelp then returns at once.
	/// </summary>
	private void Update()
	{
		if(!gameIsWon)
		{
			if (!gameIsPaused) {
				timer += Time.deltaTime;
				timeElapsed = TimeSpan.FromSeconds(timer);
			}
			
			CheckForDisplayHelp();
		}
	}
	
	/// <summary>
	/// A first click sets tapCount to 1 and opens a 0.5 s window; a second click inside it shows
	/// help. When the window runs out tapCount goes back to 0. A third quick click can count as
	/// another double tap, but isHelpDisplayed blocks it for 5 s.
	/// </summary>
	private void CheckForDisplayHelp()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(tapTimer > 0                  
			   && tapCount == 1)
			{
				//DOUBLE TAP!
				if(isHelpDisplayed)
				{
					return;
				}
				DisplayHelp();
			}else
			{
				tapTimer = .5f;
				tapCount += 1;
			}
		}
		
		if(tapTimer > 0)
		{
			
			tapTimer -= 1 *Time.deltaTime;
			
		}else
		{
			tapCount = 0;
		}
	}
	
	/// <summary>
	/// Help opens only when the click lies inside the questions view, tested in screen space
	/// against Camera.main.
	/// </summary>
	private void DisplayHelp()
	{
		if(gameIsPaused)
		{
			return;
		}
		
		Vector2 localMousePosition = Input.mousePosition;
		RectTransform rectTransform = gameObject_QuestionsView.GetComponent<RectTransform>();
		
		if(rectTransform == null)
		{
			print("***** COULD NOT GET rectTransform FOR QUESTIONS!");
			return;
		}
		
		bool isInside = RectTransformUtility.RectangleContainsScreenPoint(rectTransform,localMousePosition , Camera.main);
		if(isInside)
		{
			GameObject gameHelp = Instantiate(gameObject_GameHelp) as GameObject;
			gameHelp.transform.SetParent(gameObject_QuestionsView.transform, false);
			isHelpDisplayed = true;
			
			StartCoroutine(ResetHelpDisplay());
		}
	}
	
	/// <summary>
	/// Lets help be shown again 5 seconds after it opened.
	/// </summary>
	private IEnumerator ResetHelpDisplay()
	{
		yield return new WaitForSeconds(5.0f);
		isHelpDisplayed = false;
	}
	

	/// <summary>
	/// Each row whose bit is unset is revealed in turn, 0.35 s apart; e.g. three unsolved rows
	/// appear at 0, 0.35 and 0.7 s. Their letters leave the bank at once, before the delayed reveal
	/// shows them.
	/// </summary>
	public void RevealAnswers()
	{
		byte[] qCountArray = new byte[] {ANSWERED_1, ANSWERED_2, ANSWERED_3, ANSWERED_4, ANSWERED_5, ANSWERED_6, ANSWERED_7, ANSWERED_8};
		float delay = 0.0f;
		float delayOffset = 0.35f;
		
		answerBoxController.ClearAnswer();
		
		for (int i = 0; i < questionList.Length; i++)
		{
			if((answeredBits & qCountArray[i]) != qCountArray[i])
			{
				StartCoroutine(DisplayAnswer(i, delay));
				
				delay += delayOffset;
				
				gameObject.GetComponent<LetterBankController>().SubtractWordFromCapsule(answerList[i]);
				
			}
		}
	}
	
	/// <summary>
	/// After the delay, solves the row through SetCorrectAnswer as a reveal, with particles and
	/// sound.
	/// </summary>
	private IEnumerator DisplayAnswer(int answerIndex, float delay)
	{
		
		yield return new WaitForSeconds(delay);
		
		SetCorrectAnswer(answerIndex, false, true);
		
	}
}
