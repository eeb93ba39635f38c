/*
 * Holds static editor state that carries across scenes: which puzzle file to open, whether it is
 * new, the editor folder and save-data names, the preferred author and a share message. Because
 * the fields are static, they keep their values as long as the app runs, and every scene reads and
 * writes the same values through these accessors.
 */
using UnityEngine;

public class EditorVariables : MonoBehaviour
{
    //
    // PERSISTENT NOT SAVED
    //

    private static EditorVariables instance;

    /// <summary>
    /// SavePuzzleFile in EditorController resets this to false after the first save.
    /// </summary>
    public static bool isNew = false; // whether the editted file is a new file or an existing file
    /// <summary>
    /// Starts with "/" because callers append it directly to Application.persistentDataPath.
    /// </summary>
    public static string folder = "/Editor Files";
    public static string saveDataFileName = "/editData.dat";
    private static string filename;
    public static string preferredAuthor = "Pokami";
    public static string sharePuzzleMessage;

    public static EditorVariables Instance
    {
        get { return instance; }
    }

    public static void FileToLoad(string file, bool fileIsNew)
    {
        isNew = false;
        // isNew ends up equal to fileIsNew, and the filename is set in both cases.
        filename = file;
        if (fileIsNew)
        {
            isNew = true;
            return;
        }
    }

    public static bool isFileToLoadNew()
    {
        return isNew;
    }

    public static string GetFilenameToLoad()
    {
        return filename;
    }

    public static string GetPuzzleFilename()
    {
        // An empty filename is replaced and stored as "temp_junk.txt", so later calls return the
        // same fallback name.
        if(filename == string.Empty)
        {
            filename = "temp_junk.txt";
        }
        return filename;
    }

    public static string GetPuzzleFilePath()
    {
        string folderLocation = Application.persistentDataPath + folder;
        return folderLocation;
    }

    public static void SetFilename(string puzzleFileName)
    {
        filename = puzzleFileName;
        print("+ SET filename: " + filename);
    }

    public static void SetPreferredAuthor(string newAuthor)
    {
        preferredAuthor = newAuthor;
    }

    public static string GetPreferredAuthor()
    {
        return preferredAuthor;
    }

    public static void SetShareMessage(string message)
    {
        sharePuzzleMessage = message;
    }

    public static string GetShareMessage()
    {
        return sharePuzzleMessage;
    }
}
