/*
 * Saves screenshots as numbered PNGs under persistentDataPath in a "Screen Grabs" folder, which
 * Awake creates if needed.
 */
using UnityEngine;
using System.IO;

public class ScreenShot : MonoBehaviour {

	int count;
	string folderPath;

	void Awake(){
		
		// create folder
		folderPath = Application.persistentDataPath + "/Screen Grabs/";

		print (folderPath);

		if (!Directory.Exists (folderPath)) {
			Directory.CreateDirectory (folderPath);
		}
	}
	
	public void TakeScreenshot( string filename ){
		
		// The counter persists across calls, and the passed name is replaced; for example, if
		// screenshot_ 1.png exists, the next number is tried.
		do {
			count++;
			filename = "screenshot_ " + count + ".png";

		} while (File.Exists(folderPath + filename));

		string fullPath = folderPath + "/" + filename;
        Application.CaptureScreenshot( fullPath ); 
	}

}
