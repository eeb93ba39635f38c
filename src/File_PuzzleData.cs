/*
 * Bundles the built-in puzzles into one binary file. CrunchPuzzleFiles walks every group and stage
 * known to StageInfo and loads each puzzle through ReadFile into a GameDataContent tree.
 * SavePuzzleData then writes that tree with BinaryFormatter under persistentDataPath. The three
 * Serializable classes nest as game, then groups, then puzzles, and each count field equals the
 * length of the array beside it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/*
 * CLASS DEFINITIONS
 */
[System.Serializable]
public class PuzzleDataContent
{
    public string fileName;
    public string id;
    public string author;
    public string percentage;
    public string[] letter;
    public string[] letterCount;
    public string[] questions;
    public string[] answers;

    public bool isSubmitted;
    public string shareCode;
}

[System.Serializable]
public class GroupDataContent
{
    public string groupName;
    public int groupID;
    public int puzzleCount;

    public PuzzleDataContent[] puzzleList;
}

[System.Serializable]
public class GameDataContent
{
    public int groupCount;
    public GroupDataContent[] groupList;
}

/*
 * CLASS SPECIFICS
 */
public class File_PuzzleData : MonoBehaviour {
    /// <summary>
    /// Created in Awake and switched to puzzle-info mode before any load, so CrunchPuzzleFiles must
    /// run after Awake.
    /// </summary>
    ReadFile readFile;

    string gameDataFileName = "gameData.dat";
    string folderPath_userStages;
    string folderPath_gameStages;
    StageInfo stageInfoScript;

    void Awake()
    {
        readFile = new ReadFile();
        readFile.Set_isForPuzzleInfo();
    }

    void Start()
    {
        CrunchPuzzleFiles();
    }

    void CrunchPuzzleFiles()
    {
        //gather each puzzle info, generate GameDataStore, copy data into this struct and save GameDataStore here.

        GameObject stageInfo = GameObject.Find("LoadStageInfo");
        if (stageInfo == null)
        {
            print("**** NO LoadStageInfo GAME OBJECT FOUND!");
            return;
        }
        else
        {
            stageInfoScript = stageInfo.GetComponent<StageInfo>();
            if (stageInfoScript == null)
            {
                print("**** stageInfoScript NOT FOUND!");
                return;
            }
        }

        GameDataContent gameData = new GameDataContent();
        gameData.groupCount = stageInfoScript.getGroupCount();
        // Example: two groups holding 3 and 5 puzzles give a groupList of length 2, puzzleLists of
        // lengths 3 and 5, and 8 loads in all.
        gameData.groupList = new GroupDataContent[gameData.groupCount];
        
        //Get Group Info
        for (int group = 0; group < gameData.groupCount; group++)
        {
            gameData.groupList[group] = new GroupDataContent();
            gameData.groupList[group].groupID = group;
            gameData.groupList[group].groupName = stageInfoScript.getGroupName(group);
            gameData.groupList[group].puzzleCount = stageInfoScript.getGroupStageCount(group);
            gameData.groupList[group].puzzleList = new PuzzleDataContent[gameData.groupList[group].puzzleCount];

            // LoadPuzzle_Serialize takes no arguments, so the puzzle it returns is chosen only by
            // the setCurrentGroup and setCurrentStage calls made on StageInfo just before it.
            stageInfoScript.setCurrentGroup(group);

            //Get Puzzle Info based on group
            for (int puzzle = 0; puzzle < gameData.groupList[group].puzzleCount; puzzle++)
            {
                stageInfoScript.setCurrentStage(puzzle);
                gameData.groupList[group].puzzleList[puzzle] = readFile.LoadPuzzle_Serialize();
            }
        }

        // Built-in data always goes to gameData.dat at the root of persistentDataPath.
        folderPath_gameStages = "/" + gameDataFileName;
        SavePuzzleData(false, gameData);
    }

    public void SavePuzzleData(bool isUserFile, GameDataContent gameDataContent)
    {
        string saveTo = folderPath_gameStages;

        if (isUserFile == true)
        {
            saveTo = folderPath_userStages;
        }

        BinaryFormatter bf = new BinaryFormatter();
        // File.Create replaces any existing file, so each save rewrites the whole bundle instead
        // of adding to it.
        FileStream file = File.Create(Application.persistentDataPath + saveTo);
        bf.Serialize(file, gameDataContent);
        file.Close();
    }
}
