/*
 * Builds and drives the letter keyboard: one capsule button per letter on a fixed grid inside the
 * letter bank, plus a delete button and a holder for disabled tabs. InitLetterBank must run first.
 * It fills letterList, letterCountList and capsuleList, which the other methods index by the same
 * position, so capsule i belongs to letter i. Shuffling swaps capsule positions and then animates
 * each capsule in a staggered coroutine. Word entry changes capsule counts by matching letters,
 * ResetLetterBank tears everything down and rebuilds it, and the win path plays triggers and
 * destroys the bank after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using System.Globalization;
using System.Text;

public class LetterBankController : MonoBehaviour {

	#region data

	/// <summary>
	/// Parallel to letterCountList: letterList[i] is a capsule's letter and letterCountList[i] is
	/// its count as text.
	/// </summary>
	private string[] letterList;
	private string[] letterCountList;

	/// <summary>
	/// Capsule GameObjects in the same order as letterList; each entry is cast back to GameObject
	/// on use.
	/// </summary>
	private ArrayList capsuleList;

	public GameObject gameObject_LetterBank;
	public GameObject gameObject_capsule;
	public GameObject gameObject_capsule_delete;  // DELETE WHOLE WORD GAME OBJECT
	public GameObject gameObject_capsule_disabled;
	public GameObject gameObject_toolbar;

	public Animator animator_LetterBank;
	public Animator animator_Toolbar;

	/// <summary>
	/// Fourteen letter slots in the letter bank's local space, filled by CreateCapsuleLocations.
	/// </summary>
	private Vector3[] capsuleLocations;
	private bool[] locationTaken;

	private GameObject capsule_delete;  // DELETE WHOLE WORD GAME OBJECT
	private GameObject capsule_disabled_tabs;

	#endregion

	#region Setup

	// Use this for initialization
	void Awake ()
	{
		// Each check only logs the first missing inspector reference and returns; the component
		// stays active.
		if(gameObject_capsule == null)
		{
			print("*** CAPSULE GAME OBJECT MISSING!");
			return;
		}
		if(gameObject_capsule_delete == null)
		{
			print("*** DELETE CAPSULE GAME OBJECT MISSING!");
			return;
		}
		if(gameObject_LetterBank == null)
		{
			print("*** LETTER BANK GAME OBJECT MISSING!");
			return;
		}
		if(gameObject_capsule_disabled == null)
		{
			print("*** NO gameObject_capsule_disabled SET TO CAPSULE BUTTON!");
			return;
		}
		if(gameObject_toolbar == null)
		{
			print("*** NO gameObject_toolbar SET TO CAPSULE BUTTON!");
			return;
		}
		if(animator_LetterBank == null)
		{
			print("*** NO animator_LetterBank SET!");
			return;
		}
		if(animator_Toolbar == null)
		{
			print("*** NO animator_Toolbar SET!");
			return;
		}
	}

	/// <summary>
	/// Both arrays must be the same length and at most 14 long, because index i picks grid slot i.
	/// A count that fails to parse becomes 0 through TryParse.
	/// </summary>
	public void InitLetterBank(string[] letter, string[] letterCount, int puzzleState)
	{
		letterList = letter;
		letterCountList = letterCount;

		// A new list replaces the old one; ResetLetterBank destroys the old capsules before
		// calling here.
		capsuleList = new ArrayList();

		CreateCapsuleLocations();

		//------------------------------------
		// CREATE CAPSULES
		for(int i = 0; i < letterList.Length; i++)
		{
			GameObject capsule = (GameObject)Instantiate(gameObject_capsule);
			CapsuleButtonBehavior capFunctions = capsule.GetComponent<CapsuleButtonBehavior>();

			int count;
			int.TryParse(letterCountList[i], out count);
			capFunctions.InitCapsule(letterList[i], count, false);

			capsule.transform.SetParent(gameObject_LetterBank.transform, false);

			capsuleList.Add(capsule);

			SetPositionInGrid(capsule, i);
		}

		// Capsules start in grid order and are then shuffled; true makes each one play Spawn
		// instead of Swap.
		ShuffleLetterBank(true);

		// A completed puzzle still gets its capsules but skips the spawn triggers.
		if(puzzleState != (int)StageInfo.STAGE_STATE.COMPLETED)
		{
			animator_LetterBank.SetTrigger("spawn");
			animator_Toolbar.SetTrigger("spawn");
		}
	}

	private void CreateCapsuleLocations()
	{
		// A 5x3 grid has 15 cells: indices 0 to 13 hold letters and cell 14 holds the delete
		// button.
		capsuleLocations = new Vector3[14];
		locationTaken = new bool[14];

		// size of grid
		int rows = 3;
		int columns = 5;

		// size of capsule bank
		Rect sizeLB = gameObject_LetterBank.GetComponent<RectTransform>().rect;

		// size of capsule
		Rect sizeCap = gameObject_capsule.GetComponent<RectTransform>().rect;
		float width = sizeCap.width * gameObject_capsule.transform.localScale.x;
		float height = sizeCap.height * gameObject_capsule.transform.localScale.y;

		// width and height divided equally
		float rectWidth = sizeLB.width / columns;
		float rectHeight = sizeLB.height / rows;

		// bottom left location
		float bl_PosX = -sizeLB.width / 2;
		// Starts half the bank's size left and up, so columns run rightward and rows run downward.
		float bl_PosY = sizeLB.height / 2;

		// maximize horizontal spanning
		float colSpan = sizeLB.width * 0.99f;
		float colExtraSpan = sizeLB.width - colSpan;
		
		// length of capsules
		float colCapLen = width * columns;
		float colEmptySpan = colSpan - colCapLen;
		
		// Example with bank width 500 and capsule width 90: colSpan is 495, the empty span is 45,
		// rectWidth is 90 + 45/4 = 101.25 and bl_PosX becomes -247.5. Slot 0 sits at x = -202.5
		// and slot 4 at x = 202.5, so the layout is symmetric.
		rectWidth = width + (colEmptySpan / (columns - 1));
		
		bl_PosX += (colExtraSpan / 2);

		// maximize vertical spanning
		float rowSpan = sizeLB.height * 1.0f;
		float rowExtraSpan = sizeLB.height - rowSpan;
		
		// length of capsules
		float rowCapLen = height * rows;
		float rowEmptySpan = rowSpan - rowCapLen;

		// With rowSpan equal to the full height, rowExtraSpan is 0. Example with bank height 300
		// and capsule height 80: rectHeight is 72 + 60/2 = 102, so row 0 is at y = 110 and row 2
		// at y = -94.
		rectHeight = height * 0.9f + (rowEmptySpan / (rows - 1));

		bl_PosY -= (rowExtraSpan / 2);

		int size = 14;

		for(int i = 0; i < size; i++)
		{
			float xpos = bl_PosX + ((i % columns) * rectWidth) + (width / 2);
			float ypos = bl_PosY - ((i / columns) * rectHeight) - (height / 2);
			
			capsuleLocations[i] = new Vector3(xpos, ypos, 0);
			locationTaken[i] = false;
		}

		// TACK ON CAPSULE_DELETE BUTTON
		// Calculate position for the last location (number 14)
		capsule_delete = (GameObject)Instantiate(gameObject_capsule_delete);
		capsule_delete.transform.SetParent(gameObject_LetterBank.transform, false);
		capsule_delete.name = "Delete Button";

		// size is 14, so the delete button lands in column 14 % 5 = 4 of row 14 / 5 = 2, the
		// bottom-right cell.
		float xpos2 = bl_PosX + ((size % columns) * rectWidth) + (width / 2);
		float ypos2 = bl_PosY - ((size / columns) * rectHeight) - (height / 2);

		capsule_delete.transform.localPosition = new Vector3(xpos2, ypos2, 0);

		// Empty holder under the bank. SetPositionInGrid puts one inactive tab per capsule here,
		// and destroying the holder also destroys those child tabs.
		capsule_disabled_tabs = new GameObject();
		capsule_disabled_tabs.transform.SetParent(gameObject_LetterBank.transform, false);
		capsule_disabled_tabs.name = "Capsule disabled tabs";
	}

	private void SetPositionInGrid(GameObject capsule, int location)
	{
		capsule.transform.localPosition = capsuleLocations[location];
		
		GameObject disabledTab = (GameObject)Instantiate(gameObject_capsule_disabled);
		disabledTab.name = "Capsule Disabled";
		
		// The tab has no parent yet, so this world position is its local position, and SetParent
		// with false keeps it as the local slot coordinate under the holder.
		disabledTab.transform.position = capsuleLocations[location];
		disabledTab.transform.SetParent(capsule_disabled_tabs.transform, false);
		disabledTab.SetActive(false);
	}

	#endregion

	#region Public Functions

	/// <summary>
	/// Only the first capsule whose letter matches exactly is incremented; unlike
	/// SubtractWordFromCapsule, accents are not stripped here.
	/// </summary>
	public void AddLetterToCapsule(string letter)
	{
		for(int i = 0; i < capsuleList.Count; i++)
		{
			GameObject obj = (GameObject)capsuleList[i];
			CapsuleButtonBehavior tempScript = obj.GetComponent<CapsuleButtonBehavior>();

			if (tempScript.GetLetterType() == letter)
			{
				tempScript.AddLetterToCapsule();
				return;
			}
		}

		print ("**** COULD NOT FIND LETTER TO ADD TO COUNT!");
	}

	/// <summary>
	/// Makes 250 random pairwise swaps of capsule positions. Needs at least two letters, because
	/// the inner loop exits only after drawing two different indices.
	/// </summary>
	public void ShuffleLetterBank(bool init)
	{
		// SWITCH ALL CAPSULES POSITIONS
		for(int k = 0; k < 250; k++)
		{
			int letterIndex_A = 0;
			int letterIndex_B = 0;
		
			// make sure the letters are different positions...
			while(letterIndex_A == letterIndex_B)
			{
				letterIndex_A = Random.Range(0, letterList.Length);
				letterIndex_B = Random.Range(0, letterList.Length);
			}
			
			GameObject obj1 = (GameObject)capsuleList[letterIndex_A];
			GameObject obj2 = (GameObject)capsuleList[letterIndex_B];
			
			// SWITCH POSITIONS
			Vector3 pos1 = obj1.transform.localPosition;
			Vector3 pos2 = obj2.transform.localPosition;
			
			Vector3 temp = pos1;
			pos1 = pos2;
			pos2 = temp;
			
			obj1.transform.localPosition = pos1;
			obj2.transform.localPosition = pos2;
		}

		for(int i = 0; i < capsuleList.Count; i++)
		{
			// Staggers each capsule by 0.0125 s; capsule 4 starts after 4 * 0.75 / 60 = 0.05 s.
			float incrTime = (float)i * 0.75f / 60;
			
			GameObject obj = (GameObject)capsuleList[i];
			
			StartCoroutine(ShuffleCapsule(incrTime, i, init));
		}
	}
	
	/// <summary>
	/// Activates the capsule only after its delay, so capsules appear one after another before
	/// Spawn or Swap runs.
	/// </summary>
	IEnumerator ShuffleCapsule(float time, int capsuleIndex, bool init)
	{
		yield return new WaitForSeconds(time);
		
		GameObject capsuleObj = (GameObject)capsuleList[capsuleIndex];
		
		capsuleObj.SetActive(true);
		
		if(init == true)
			capsuleObj.GetComponent<CapsuleButtonBehavior>().Spawn();
		else
			capsuleObj.GetComponent<CapsuleButtonBehavior>().Swap();
	}
	
	/// <summary>
	/// Fires win triggers on the tagged letter bank and on the toolbar, tells the toolbar's
	/// ButtonQuitGame to self-destruct, and schedules this bank's removal.
	/// </summary>
	public void HideLetterBank()
	{
		GameObject ltrBank = GameObject.FindGameObjectWithTag("LetterBank");

		if(ltrBank == null)
		{
			print("***** COULD NOT FIND LetterBank GAMEOBJECT!!");
		}

		Animator ltrBankAnim = ltrBank.GetComponent<Animator>();
		ltrBankAnim.SetTrigger("win");
		
		gameObject_toolbar.GetComponent<Animator>().SetTrigger("win");
		gameObject_toolbar.GetComponent<ButtonQuitGame>().SelfDestructForWin();
		
		SelfDestructForWin();
	}

	public void SelfDestructForWin()
	{
		StartCoroutine(KillToolbar());
	}

	/// <summary>
	/// Destroys the object tagged LetterBank, looked up again after the one-second wait.
	/// </summary>
	IEnumerator KillToolbar()
	{
		yield return new WaitForSeconds(1.0f);

		GameObject ltrBank = GameObject.FindGameObjectWithTag("LetterBank");

		if(ltrBank == null)
		{
			print("***** COULD NOT FIND LetterBank GAMEOBJECT!!");
		}

		Destroy(ltrBank);
	}
	
	/// <summary>
	/// Each character is stripped of accents before matching, and every capsule with that letter is
	/// decremented once per occurrence. For example, "été" subtracts three times from e and once
	/// from t.
	/// </summary>
	public void SubtractWordFromCapsule(string word)
	{
		int len = word.Length;
		
		for(int i = 0; i < len; i++)
		{
			string ch = word.Substring(i, 1);
			ch = RemoveDiacritics(ch);
			
			for(int j = 0; j < letterList.Length; j++)
			{
				GameObject objToClick = (GameObject)capsuleList[j];
				
				string letter = objToClick.GetComponent<CapsuleButtonBehavior>().GetLetterType();
				
				if(ch == letter)
				{
					objToClick.GetComponent<CapsuleButtonBehavior>().SubtractLetterFromCapsule();
				}
			}
		}
	}

	/// <summary>
	/// Decomposes to FormD, drops non-spacing marks, then recomposes: "ñ" becomes "n" plus a
	/// combining tilde, the tilde is dropped, and "n" remains.
	/// </summary>
	private static string RemoveDiacritics(string text)
	{
		string formD = text.Normalize(NormalizationForm.FormD);
		StringBuilder sb = new StringBuilder();
		
		foreach (char ch in formD)
		{
			UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(ch);
			if (uc != UnicodeCategory.NonSpacingMark)
			{
				sb.Append(ch);
			}
		}
		
		return sb.ToString().Normalize(NormalizationForm.FormC);
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so the old capsules still exist while
	/// InitLetterBank builds new ones. State NEW makes the spawn triggers fire.
	/// </summary>
	public void ResetLetterBank()
	{
		for(int i = 0; i < letterList.Length; i++)
		{
			GameObject capsule = (GameObject)capsuleList[i];
			Destroy(capsule);
		}
		
		capsuleList.Clear();
		Destroy(capsule_delete);	// DELETE BUTTON
		Destroy(capsule_disabled_tabs);

		InitLetterBank(letterList, letterCountList, (int)StageInfo.STAGE_STATE.NEW);
	}

	#endregion
	
	/// <summary>
	/// true replays the spawn triggers on both animators; false fires disable on both.
	/// </summary>
	public void EnableKeyboard(bool flag)
	{
		if(flag == true)
		{
			animator_LetterBank.SetTrigger("spawn");
			animator_Toolbar.SetTrigger("spawn");
		}
		else
		{
			animator_LetterBank.SetTrigger("disable");
			animator_Toolbar.SetTrigger("disable");
		}
	}
}
