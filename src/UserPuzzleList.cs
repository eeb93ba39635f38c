/*
 * Counts the player's own puzzle files whose saved percentage is exactly "100", and returns their
 * file names by index. GetCompletedPuzzlesCount rescans the save folder on every call. It reads
 * each .txt file into a PuzzleEditData record, then sorts the records into completed and
 * in-progress. GetCompletedFilename reads the list that scan built, so it must be called after a
 * count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UserPuzzleList : MonoBehaviour {

	private int count_Completed;
	private int count_inProgress;

	private ArrayList fileList;
	private List<string> fileList_completed;

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Order matters: the sections pass reads the records that the file pass has just built.
	/// </summary>
	private void InitUserPuzzleList() {

		InitFileList ();
		InitPuzzleSections ();
	}



	private void InitFileList() {

		// initialize the preset filelist
		fileList = new ArrayList ();


		// get the directories and compare with the list
		string path = Application.persistentDataPath + EditorVariables.folder;

		// When the folder is absent, CreateNewEditDataFile is called before the folder is listed.
		if (!System.IO.Directory.Exists (path)) { // no directory no macha'
			EditSelectController es = new EditSelectController ();
			es.CreateNewEditDataFile ();
		}

		// create the file reference in that directory...
		System.IO.DirectoryInfo info = new System.IO.DirectoryInfo (path);
		// this turns up all files...
		System.IO.FileInfo[] fileInfo = info.GetFiles ();

		foreach(System.IO.FileInfo f in fileInfo) {
			// Contains matches any extension that holds "txt", not only ".txt".
			if(f.Extension.Contains("txt")) { // if it is a legit file...
				string fullName = f.Name;
				string name = fullName.Replace(".txt", string.Empty);
				// A file named just ".txt" leaves an empty name and is skipped; "abc.txt" becomes
				// "abc" and is added under its full name "abc.txt".
				if(name != string.Empty) { // cut off the INFO
					AddToFileList(fullName);
				}
			}
		}
	}

	// go through the file, check them to see the progress, and init the array list of EditData
	// loaded here
	private void AddToFileList(string puzzleName) {

		// open the file up and see if 100%, can extract the additional info here
		ReadFile read = new ReadFile ();
		// The load must come first, because the getters below return what this load read.
		read.LoadPuzzle_Editor (puzzleName);

		// create a new instance 
		PuzzleEditData data = new PuzzleEditData();
		data.fileName = puzzleName;
		data.id = read.GetID ();
		data.author = read.GetAuthor ();
		data.percentComplete = read.GetPercentage ();
		data.isSubmitted = read.GetIsSubmitted ();
		data.shareCode = read.GetShareCode ();


		fileList.Add (data);
	}

	// this function allows the creation of a list based on preset values
	private void InitPuzzleSections() {

		// clear the counts
		count_Completed = 0;
		count_inProgress = 0;

		fileList_completed = new List<string> ();

		// go through the file list, and determine which section list to go to

		for(int i =  0; i < fileList.Count; i++) {
			
			PuzzleEditData data = (PuzzleEditData)fileList[i];

			// The percentage is kept as a string, so only the exact text "100" counts as
			// completed.
			if(data.percentComplete == "100") {
				count_Completed++;
				fileList_completed.Add(data.fileName);
			}
			else {
				count_inProgress++;
			}
		}
	}

	public int GetCompletedPuzzlesCount() {

		// Rebuilds both lists from disk, so the count includes files written since the last call.
		InitUserPuzzleList ();

		return count_Completed;
	}

	public string GetCompletedFilename(int index) {

		// An index outside the last scan's list returns the text "error" rather than throwing.
		if (index < 0 || index >= fileList_completed.Count) {
			print ("***** Attempting to get a file that is not in the list!");
			return "error";
		}

		return fileList_completed [index];
	}
}
