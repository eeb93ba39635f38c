/*
 * Migrates save data from an older iOS build into StageInfo once per device, then applies the
 * colour and loads the game. Start finds StageInfo. ConvertToUpdate reads old PlayerPrefs flags
 * and settings, and GetStageVictories gathers per-puzzle progress into group lists through
 * GetPuzzleDataInfo. CompleteConversion then hands versions, settings, editor files and those
 * lists to StageInfo and remaps the colour index. The shared instance fields are filled in that
 * order, so CompleteConversion must run after the reads, and a PlayerPrefs flag written at the
 * very end stops later launches from converting again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;

public class iOS_OldVersionConversion : MonoBehaviour
{
	/// <summary>
	/// Mirrors the persisted conversionAlreadyDone pref, which ConvertToUpdate sets to 1 only after
	/// a full conversion.
	/// </summary>
	bool conversionAlreadyDone;
	bool isAudioOn = true;

	//editor stuff
	int uniqueEditorFileCount;
	bool isEditorUnlocked;
	bool isEditorViewed;
	string savedAuthor;
	int colorType;

	//boosters
	bool isTutorialViewed;
	bool isAddHint_Purchased;
	bool isAddLevelsPurchased_01;
	bool isAddLevelsPurchased_02;
	bool isAddLevelsPurchased_03;
	bool isFullVersionPurchased;

	/// <summary>
	/// The saved iOS version, read by ConvertToUpdate and handed to StageInfo.UpdateVersion_iOS.
	/// </summary>
	float versionNumber;

	StageInfo stageInfoScript;

	/// <summary>
	/// Set by Swap and never reset, so one qualifying swap is enough to flag the whole first group.
	/// </summary>
	bool userNeedsToBeInformed;

	/// <summary>
	/// Each group list stays null unless GetStageVictories read that group; CompleteConversion
	/// skips null lists and sends list n to StageInfo group index n - 1.
	/// </summary>
	List<prev_PuzzleData> prev_group01_SaveData;
	List<prev_PuzzleData> prev_group02_SaveData;
	List<prev_PuzzleData> prev_group03_SaveData;
	List<prev_PuzzleData> prev_group04_SaveData;
	List<prev_PuzzleData> prev_group05_SaveData;
	List<prev_PuzzleData> prev_group06_SaveData;
	List<prev_PuzzleData> prev_group07_SaveData;
	List<prev_PuzzleData> prev_group08_SaveData;
	List<prev_PuzzleData> prev_group09_SaveData;
	List<prev_PuzzleData> prev_group10_SaveData;
	List<prev_PuzzleData> prev_group11_SaveData;
	List<prev_PuzzleData> prev_group12_SaveData;
	/// <summary>
	/// Built by NewEditData just before CreateNewEditDataFile serializes it.
	/// </summary>
	EditData editData;

	/// <summary>
	/// If the LoadStageInfo object or its StageInfo component is missing, nothing runs, including
	/// SetColor and LoadGame. Otherwise those two run after the conversion step, whether or not it
	/// converted anything.
	/// </summary>
	void Start()
	{                
		// Get StageInfo script
		
		GameObject obj = GameObject.Find("LoadStageInfo");
		if (obj == null)
		{
			print("**** NO LoadStageInfo GAME OBJECT FOUND!");
			return;
		}
		else
		{
			stageInfoScript = obj.GetComponent<StageInfo>();
			if (stageInfoScript == null) { print("**** stageInfoScript NOT FOUND!"); return; }
		}


		ConvertToUpdate();


		stageInfoScript.SetColor();
		stageInfoScript.LoadGame();
	}

	void ConvertToUpdate()
	{
		// Every time game loads. Converts older save data to newer version - but only once.

		conversionAlreadyDone = (PlayerPrefs.GetInt("conversionAlreadyDone", 0) == 1);
		// Once the flag is 1, every later launch stops here before reading any old keys.
		if (conversionAlreadyDone)
		{
			print("~~~~~ NO NEED TO CONVERT - ALREADY DONE! ~~~~~");
			return; // don't bother
		}

		bool requiresConversion = false;
		// GetFloat returns 0 for a missing key, which fails the range test below. For example, 1.5
		// and 1.7 convert, while 1.0 (strict lower bound) and 1.8 do not. These early returns
		// leave the done flag unset, so the check repeats on each launch.
		versionNumber = PlayerPrefs.GetFloat("Version");
		print("~~~~ iOS Version: " + versionNumber);

		// Anything past 1.7 should not require conversion;
		if (versionNumber > 1f && versionNumber <= 1.7f)
		{
			requiresConversion = true;
		}   
		else
		{
			print("~~~~~ NO NEED TO CONVERT FROM PREVIOUS VERSION ~~~~~");
			return; // don't bother
		}

		// Editor and settings

		isEditorUnlocked = PlayerPrefs.GetInt("Editor Unlocked") == 1;
		// Old boolean settings were stored as ints, so only an exact 1 counts as true; a missing
		// key reads as 0 and becomes false.
		isEditorViewed = PlayerPrefs.GetInt("FirstEditorLoad") == 1;
		uniqueEditorFileCount = PlayerPrefs.GetInt("edit file unique id");
		savedAuthor = PlayerPrefs.GetString("Author");
		isAudioOn = PlayerPrefs.GetInt("SoundOptions") == 1;
		colorType = PlayerPrefs.GetInt("Skin Type");
		// VERSION_IOS_FREE is assigned in Singleton.Awake; when it is false, the paid build grants
		// the full version outright.
		if (Singleton.VERSION_IOS_FREE)
		{
			isFullVersionPurchased = PlayerPrefs.GetInt("isFullVersionPurchased") == 1;
		}
		else	// paid version
		{
			isFullVersionPurchased = true;
		}

		// Tutorial

		isTutorialViewed = PlayerPrefs.GetInt("Tutorial Screen") == 1;
        // Purchase flags must be read before GetStageVictories, which uses the two add-levels
        // flags to decide whether groups 7 to 12 are read.
        isAddHint_Purchased = PlayerPrefs.GetInt("isAddHint_Purchased") == 1;
        isAddLevelsPurchased_01 = PlayerPrefs.GetInt("isAddLevels_01_Purchased") == 1;
        isAddLevelsPurchased_02 = PlayerPrefs.GetInt("isAddLevels_02_Purchased") == 1;
        isAddLevelsPurchased_03 = PlayerPrefs.GetInt("isAddLevels_03_Purchased") == 1;

        GetStageVictories();

        CompleteConversion();

		// This runs after CompleteConversion, so it receives the remapped colour index, not the
		// raw Skin Type value.
		ColorTheme.SetColor(colorType);
		stageInfoScript.Save();

		// Written last, so if any earlier step throws, the flag stays unset and the conversion is
		// tried again on the next launch.
		PlayerPrefs.SetInt("conversionAlreadyDone", 1);
	}

	/// <summary>
	/// Exchanges two entries in place. It sets userNeedsToBeInformed once a swap moves an
	/// in-progress stage or trades two stages of different states. Both indices must lie inside the
	/// list or the indexer throws. Example: swapping COMPLETED with COMPLETED leaves the flag as it
	/// was.
	/// </summary>
	void Swap(List<prev_PuzzleData> list, int index_from, int index_to)
	{
		prev_PuzzleData myTempData = new prev_PuzzleData();
		myTempData = list[index_from];
		list[index_from] = list[index_to];
		list[index_to] = myTempData;

		if (userNeedsToBeInformed == false)
		{
			// Determine if user should be informed. Reason for this is because swapping
			//  completed stages which were at odd locations which were not perfect (were at index
			//  number < total num completed) could produce false completion.
			if (list[index_from].puzzleState == (int)StageInfo.STAGE_STATE.IN_PROGRESS ||
				list[index_to].puzzleState == (int)StageInfo.STAGE_STATE.IN_PROGRESS)
			{
				userNeedsToBeInformed = true;
			}
			else
				if (list[index_from].puzzleState != list[index_to].puzzleState)
			{
				userNeedsToBeInformed = true;
			}
		}
	}


	/// <summary>
	/// Reads stored progress for each puzzle name in the Stages arrays into the matching group
	/// list, reordering only group 1. Groups 2 to 6 are read unless their old lock key is 1, and a
	/// missing key counts as unlocked. Groups 7 to 9 need the first add-levels purchase, and groups
	/// 10 to 12 need the second.
	/// </summary>
	void GetStageVictories()
	{
		// This function is only to be used for the Original Stage ONLY (work around with the sorting functions).

		//First grab the locked status

		bool isLocked2 = PlayerPrefs.GetInt("group_02_locked") == 1;
		bool isLocked3 = PlayerPrefs.GetInt("group_03_locked") == 1;
		bool isLocked4 = PlayerPrefs.GetInt("group_04_locked") == 1;
		bool isLocked5 = PlayerPrefs.GetInt("group_05_locked") == 1;
		bool isLocked6 = PlayerPrefs.GetInt("group_06_locked") == 1;
		// Cleared as soon as any group 1 puzzle is not COMPLETED; only group 1 feeds it.
		bool allComplete = true;


		// All Stages
		string[] stageArray = Stages.Group_01_ORIGINAL;

		prev_group01_SaveData = new List<prev_PuzzleData>();
		for (var i = 0; i < stageArray.Length; i++)
		{
			string thisPuzzleName = stageArray[i];
			prev_PuzzleData myPuzzleData = new prev_PuzzleData();
			myPuzzleData = GetPuzzleDataInfo(thisPuzzleName);
			prev_group01_SaveData.Add(myPuzzleData);
			if (myPuzzleData.puzzleState != (int)StageInfo.STAGE_STATE.COMPLETED)
			{
				allComplete = false;
			}
		}

        //sort the list by swapping
		Swap(prev_group01_SaveData, 0, 1);
		// These fixed pairs need at least 23 entries in Group_01_ORIGINAL, since the largest index
		// used is 22. Each pair touches distinct indices, so each swap is a plain exchange.
		Swap(prev_group01_SaveData, 3, 8);
		Swap(prev_group01_SaveData, 4, 5);
		Swap(prev_group01_SaveData, 6, 18);
		Swap(prev_group01_SaveData, 7, 9);
		Swap(prev_group01_SaveData, 12, 22);

		print("userNeedsToBeInformed: " + userNeedsToBeInformed);

		// The pref is only ever set to 1 here, never cleared. When every group 1 stage is
		// complete, all swapped states match, so no notice is stored.
		if (allComplete == false && userNeedsToBeInformed == true)
		{
			PlayerPrefs.SetInt("userNeedsToBeInformed", 1); // True
		}

		// Unlike group 1, later groups keep the order of their Stages arrays unchanged.
		if (isLocked2 == false)
		{
			stageArray = Stages.Group_02;
			prev_group02_SaveData = new List<prev_PuzzleData>();
			for (var i = 0; i < stageArray.Length; i++)
			{
				string thisPuzzleName = stageArray[i];
				prev_PuzzleData myPuzzleData = new prev_PuzzleData();
				myPuzzleData = GetPuzzleDataInfo(thisPuzzleName);
				prev_group02_SaveData.Add(myPuzzleData);
			}
		}

		if (isLocked3 == false)
		{
			stageArray = Stages.Group_03;
			prev_group03_SaveData = new List<prev_PuzzleData>();
			for (var i = 0; i < stageArray.Length; i++)
			{
				string thisPuzzleName = stageArray[i];
				prev_PuzzleData myPuzzleData = new prev_PuzzleData();
				myPuzzleData = GetPuzzleDataInfo(thisPuzzleName);
				prev_group03_SaveData.Add(myPuzzleData);
			}
		}

		if (isLocked4 == false)
		{
			stageArray = Stages.Group_04;
			prev_group04_SaveData = new List<prev_PuzzleData>();
			for (var i = 0; i < stageArray.Length; i++)
			{
				string thisPuzzleName = stageArray[i];
				prev_PuzzleData myPuzzleData = new prev_PuzzleData();
				myPuzzleData = GetPuzzleDataInfo(thisPuzzleName);
				prev_group04_SaveData.Add(myPuzzleData);
			}
		}

		if (isLocked5 == false)
		{
			stageArray = Stages.Group_05;
			prev_group05_SaveData = new List<prev_PuzzleData>();
			for (var i = 0; i < stageArray.Length; i++)
			{
				string thisPuzzleName = stageArray[i];
				prev_PuzzleData myPuzzleData = new prev_PuzzleData();
				myPuzzleData = GetPuzzleDataInfo(thisPuzzleName);
				prev_group05_SaveData.Add(myPuzzleData);
			}
		}

		if (isLocked6 == false)
		{
			stageArray = Stages.Group_06;
			prev_group06_SaveData = new List<prev_PuzzleData>();
			for (var i = 0; i < stageArray.Length; i++)
			{
				string thisPuzzleName = stageArray[i];
				prev_PuzzleData myPuzzleData = new prev_PuzzleData();
				myPuzzleData = GetPuzzleDataInfo(thisPuzzleName);
				prev_group06_SaveData.Add(myPuzzleData);
			}
		}

		// One purchase unlocks three groups at once, read here as groups 7, 8 and 9.
		if (isAddLevelsPurchased_01)
		{
			stageArray = Stages.Group_07;
			prev_group07_SaveData = new List<prev_PuzzleData>();
			for (var i = 0; i < stageArray.Length; i++)
			{
				string thisPuzzleName = stageArray[i];
				prev_PuzzleData myPuzzleData = new prev_PuzzleData();
				myPuzzleData = GetPuzzleDataInfo(thisPuzzleName);
				prev_group07_SaveData.Add(myPuzzleData);
			}

			stageArray = Stages.Group_08;
			prev_group08_SaveData = new List<prev_PuzzleData>();
			for (var i = 0; i < stageArray.Length; i++)
			{
				string thisPuzzleName = stageArray[i];
				prev_PuzzleData myPuzzleData = new prev_PuzzleData();
				myPuzzleData = GetPuzzleDataInfo(thisPuzzleName);
				prev_group08_SaveData.Add(myPuzzleData);
			}

			stageArray = Stages.Group_09;
			prev_group09_SaveData = new List<prev_PuzzleData>();
			for (var i = 0; i < stageArray.Length; i++)
			{
				string thisPuzzleName = stageArray[i];
				prev_PuzzleData myPuzzleData = new prev_PuzzleData();
				myPuzzleData = GetPuzzleDataInfo(thisPuzzleName);
				prev_group09_SaveData.Add(myPuzzleData);
			}
		}



		if (isAddLevelsPurchased_02)
		{
			stageArray = Stages.Group_10;
			prev_group10_SaveData = new List<prev_PuzzleData>();
			for (var i = 0; i < stageArray.Length; i++)
			{
				string thisPuzzleName = stageArray[i];
				prev_PuzzleData myPuzzleData = new prev_PuzzleData();
				myPuzzleData = GetPuzzleDataInfo(thisPuzzleName);
				prev_group10_SaveData.Add(myPuzzleData);
			}

			stageArray = Stages.Group_11;
			prev_group11_SaveData = new List<prev_PuzzleData>();
			for (var i = 0; i < stageArray.Length; i++)
			{
				string thisPuzzleName = stageArray[i];
				prev_PuzzleData myPuzzleData = new prev_PuzzleData();
				myPuzzleData = GetPuzzleDataInfo(thisPuzzleName);
				prev_group11_SaveData.Add(myPuzzleData);
			}

			stageArray = Stages.Group_12;
			prev_group12_SaveData = new List<prev_PuzzleData>();
			for (var i = 0; i < stageArray.Length; i++)
			{
				string thisPuzzleName = stageArray[i];
				prev_PuzzleData myPuzzleData = new prev_PuzzleData();
				myPuzzleData = GetPuzzleDataInfo(thisPuzzleName);
				prev_group12_SaveData.Add(myPuzzleData);
			}
		}



	}

	/// <summary>
	/// Reads one puzzle's state, answers and hints from three keys built from the puzzle name: the
	/// base key, then the same key with " Answers" and with " Hints" appended. Each missing key
	/// gives 0.
	/// </summary>
	prev_PuzzleData GetPuzzleDataInfo(string puzzleName)
	{
		// Original Version (iOS)

		string prefString = "SAVE_DATA " + puzzleName;
		int puzzleState = PlayerPrefs.GetInt(prefString, 0);

		string prefString_Answers = "SAVE_DATA " + puzzleName + " Answers";
		int puzzle_answers = PlayerPrefs.GetInt(prefString_Answers, 0);

		string prefString_Hints = "SAVE_DATA " + puzzleName + " Hints";
		int puzzle_hints = PlayerPrefs.GetInt(prefString_Hints, 0);

		prev_PuzzleData myPuzzle = new prev_PuzzleData()
		{
			puzzleState = puzzleState,
			puzzleAnswers = puzzle_answers,
			puzzleHints = puzzle_hints
		};

		return myPuzzle;
	}

	/// <summary>
	/// Pushes everything collected so far into StageInfo: version and purchases, settings, author,
	/// editor files, then each non-null group list. Finally it remaps colorType in place for the
	/// caller to apply.
	/// </summary>
	void CompleteConversion()
	{
		// This function is for the dreaded iOS conversion
		if (stageInfoScript == null)
		{
			return;
		}

		//update version num
		stageInfoScript.UpdateVersion_iOS(versionNumber, isAddHint_Purchased, isAddLevelsPurchased_01, isAddLevelsPurchased_02, isFullVersionPurchased);
		stageInfoScript.UpdateVersion_iOS_Settings(isTutorialViewed, isEditorUnlocked, isEditorViewed);

		EditorVariables.SetPreferredAuthor(savedAuthor);
		if (isEditorUnlocked)
		{
			// need to copy folder
			string projDir = Application.persistentDataPath + "/Saved Files";

			// Files are moved only if the old folder exists; an unlocked editor without that
			// folder gets no new data file either.
			if (Directory.Exists(projDir))
			{
				// First copy the save file
				CreateNewEditDataFile();

				// now copy the user's saved files
				DirectoryInfo dir = new DirectoryInfo(projDir);
				// CreateNewEditDataFile has already created this folder, which File.Move needs
				// because it does not create directories. A file of the same name already at the
				// destination makes File.Move throw.
				string pathNewLoc = Application.persistentDataPath + EditorVariables.folder;
				FileInfo[] info = dir.GetFiles();

				foreach (FileInfo f in info)
				{
					string tempName = f.Name;
					string tempOldLoc = f.FullName;
					string tempNewLoc = pathNewLoc + "/" + tempName;
					// Files are moved, not copied, so the old folder is emptied as the loop runs.
					File.Move(tempOldLoc, tempNewLoc);

					// Replace text
					string text = File.ReadAllText(tempNewLoc);
					string replaceString = "#submitted#\nYES";  // the string we want to replace
					string forReplaceString = "#submitted#\n0"; // the new string
					// Each moved file is rewritten so a submitted marker of YES becomes 0; text
					// without that exact two-line sequence is written back unchanged.
					text = System.Text.RegularExpressions.Regex.Replace(text, replaceString, forReplaceString);
					File.WriteAllText(tempNewLoc, text);
				}
			}
		}


		// LEVEL STAGES
		if (prev_group01_SaveData != null) { stageInfoScript.UpdateVersion_iOS_Stages(0, prev_group01_SaveData); }
		// Groups that were never read stay null and are not passed to StageInfo at all.
		if (prev_group02_SaveData != null) { stageInfoScript.UpdateVersion_iOS_Stages(1, prev_group02_SaveData); }
		if (prev_group03_SaveData != null) { stageInfoScript.UpdateVersion_iOS_Stages(2, prev_group03_SaveData); }
		if (prev_group04_SaveData != null) { stageInfoScript.UpdateVersion_iOS_Stages(3, prev_group04_SaveData); }
		if (prev_group05_SaveData != null) { stageInfoScript.UpdateVersion_iOS_Stages(4, prev_group05_SaveData); }
		if (prev_group06_SaveData != null) { stageInfoScript.UpdateVersion_iOS_Stages(5, prev_group06_SaveData); }
		if (prev_group07_SaveData != null) { stageInfoScript.UpdateVersion_iOS_Stages(6, prev_group07_SaveData); }
		if (prev_group08_SaveData != null) { stageInfoScript.UpdateVersion_iOS_Stages(7, prev_group08_SaveData); }
		if (prev_group09_SaveData != null) { stageInfoScript.UpdateVersion_iOS_Stages(8, prev_group09_SaveData); }
		if (prev_group10_SaveData != null) { stageInfoScript.UpdateVersion_iOS_Stages(9, prev_group10_SaveData); }
		if (prev_group11_SaveData != null) { stageInfoScript.UpdateVersion_iOS_Stages(10, prev_group11_SaveData); }
		if (prev_group12_SaveData != null) { stageInfoScript.UpdateVersion_iOS_Stages(11, prev_group12_SaveData); }


		//Sanata is 5
		switch (colorType)
		{
		// Translates the old skin index to the new one: 0 to 5, 1 to 0, 5 to 6 and 6 to 2, while
		// 2, 3 and 4 keep their values. Any other index passes through unchanged, and both 2 and 6
		// end up as 2.
		case 0: //Sanata
			colorType = 5;
			break;
		case 1: //Hydreligon
			colorType = 0;
			break;
		case 2: //Shininess
			colorType = 2;
			break;
		case 3: //Omega
			colorType = 3;
			break;
		case 4: //Alpha
			colorType = 4;
			break;
		case 5: //Yellow
			colorType = 6;
			break;
		case 6: //Alex
			colorType = 2;
			break;
		}
	}

	/// <summary>
	/// Makes sure the new editor folder exists, then writes a freshly built EditData there with
	/// BinaryFormatter. File.Create truncates any file already at that path. The path is a plain
	/// concatenation of folder and file name, with no separator added here.
	/// </summary>
	void CreateNewEditDataFile()
	{
		string dir = Application.persistentDataPath + EditorVariables.folder;
		if (Directory.Exists(dir) == false)
		{
			Directory.CreateDirectory(dir);
		}
		string path = dir + EditorVariables.saveDataFileName;

		// Stage Data - Serialized
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(path);
		NewEditData();
		bf.Serialize(file, editData);
		file.Close();
	}

	void NewEditData()
	{
		editData = new EditData();
        // Only the old unique id counter is carried into the new data; every other EditData field
        // keeps what its constructor sets.
        editData.uniqueID = uniqueEditorFileCount;
	}

}

/// <summary>
/// Plain holder for one puzzle's old progress, with puzzleState compared against
/// StageInfo.STAGE_STATE values cast to int.
/// </summary>
public class prev_PuzzleData
{
	public int puzzleState;
	public int puzzleHints;
	public int puzzleAnswers;
}
