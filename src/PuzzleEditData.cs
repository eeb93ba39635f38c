using System;
using UnityEngine;

[System.Serializable]
public class EditData
{
    //Unique ID 
    public int uniqueID;
}

internal class PuzzleEditData
{
    // various required string data
    public string fileName;
    public string id;
    public string author;
    public string percentComplete;
    
    // submission state of user-generated content
    public bool isSubmitted;            // use this to determine if the file submitted (if percentage is 100)
    public string shareCode;            // share code assigned on submission
}
