using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary; 
using UnityEngine;
using UnityEngine.UI;

public class PreviewGenerate : MonoBehaviour
{
    private string id;
    private string author;
    private string percentage;
    private string[] letter;
    private string[] letterCount;
    private string[] questions;
    private string[] answers;
    private bool isSubmitted;
    private string shareCode;

    private string fileName = "puzzle-.txt";
    private string s_filePath = string.Empty;
    private string s_stageName = string.Empty;
    
    public GameObject[] Numerics;
    public GameObject[] Questions;
    public GameObject[] Answers;
    Color color_clue_idle;
    Color color_hint;

    public Sprite sprite_Preview;
    public Text t_author;
    public Text t_shareCode;
    public Animator dialogChoices;

    public GameObject spinner;

    string gameDataFileName = "gameData.txt";

    private RectTransform mainCanvasRect; //used for getting the percentage of screenshot. Balance what has been seen in-game
    private StageInfo stageInfoScript;
    private bool isGameShare = false;


    private void Awake()
    {
        GameObject stageInfoObject = GameObject.Find ("LoadStageInfo");
        if (stageInfoObject == null)
        {
            print ("**** NO LoadStageInfo GAME OBJECT FOUND!");
            return;
        }

        stageInfoScript = stageInfoObject.GetComponent<StageInfo>();
        if (stageInfoScript == null)
        {
            print ("**** stageInfoScript NOT FOUND!");
            return;
        }

        //get the screenshot dimension refs
        GameObject mainCanvasObj;
        if (stageInfoScript.currentScene == (int)StageInfo.SCENE_ID.SCREEN_GAME) //sharing puzzle's preview after winning
        {
            mainCanvasObj = GameObject.Find ("Canvas - Win Preview");
            isGameShare = true;
        }
        else
        {
            mainCanvasObj = GameObject.Find ("Canvas");    
        }
        if (mainCanvasObj != null)
        {
            mainCanvasRect = mainCanvasObj.GetComponent<RectTransform>();
            if(mainCanvasRect == null)
                print ("****** COuld not get RectTransform");
        }

        InitVariables(); //just creating the variables
    }

    public void SetPuzzleName(string filePath, string stageName)
    {
        s_filePath = filePath;
        s_stageName = stageName;
    }

    void Start()
    {
        if (isGameShare)
        {
            if (stageInfoScript.isPuzzleDay()) //get puzzle of the day
            {
                Load_DailyPuzzle();
            }
            else //get puzzle normally
            {
                LoadPuzzle_Game();
            }
           
        }
        else //sharing puzzle from the editor
        {
            LoadPuzzle_Serialize(s_filePath, s_stageName);
        }

        DisplayPuzzle();
    }



    public void ExecuteScreenshot()
    {
        StartCoroutine(TakeScreenshot());
    }

    IEnumerator TakeScreenshot()
    {
        string picName = fileName.Replace(".txt", ".png");

        //STEP 1 - TAKE SCREENSHOT AND SAVING IT TO PERSISENT PATH
        string saveLocation = Application.persistentDataPath + "/" + picName;
        saveLocation = picName; //just for testing...
        Application.CaptureScreenshot(saveLocation); //taking the screenshot

            yield return new WaitForSeconds(1.5f); //create some space. wait for writing file...
            //increase wait time if error "Could not read the image file. Please try a different image file-->screenshotPathLocation"

        //STEP 2 - Get screenshot last saved, read the file off of Application Persistent Path
        string screenshotPathLocation = Application.persistentDataPath + "/" + saveLocation;
        byte[] file = System.IO.File.ReadAllBytes(screenshotPathLocation);
        if (file == null)
        {
            yield break; //break out of this...
        }

        //STEP 3 - Get the texture object from above... then assign it to another texture (which you will manipulate)
        Texture2D sourceTex = new Texture2D(Screen.width, Screen.height);
        sourceTex.LoadImage(file); //load the image file onto the texture object

        if (sourceTex == null)
        {
            yield break; //debug. force finish coroutine. error loading the saved image
        }

        RectTransform sourceRect = gameObject.GetComponent<RectTransform>();
        float screenWidth = Screen.width;
        float percentageRatio = screenWidth / mainCanvasRect.rect.width; //2017-05-14: Use width to basis instead of height
        float scalar = percentageRatio * sourceRect.rect.width / screenWidth; //multiply by rect width already including the percentage increase. Balance by screen width
        float width = sourceTex.width * scalar;

        int w = Mathf.FloorToInt(screenWidth);
        int x = 0;
        int y = Mathf.FloorToInt(sourceTex.height) - w;

        Color[] pix = sourceTex.GetPixels(x, y, w, w); //crop the texture
        Texture2D destTex = new Texture2D(w, w);
        destTex.SetPixels(pix); 
        destTex.Apply();

        //*** Make texture width like 630x630
        TextureScale.Bilinear(destTex, 630, 630); //make it like 630 x 630...

        width = destTex.width;
        w = Mathf.FloorToInt(width); 
        y = Mathf.FloorToInt(destTex.height) - w;
        pix = destTex.GetPixels(0, y, w, w); 


        //STEP 4 - CONVERT THE TEXTURE OBJECT TO PNG IMAGE
        string folderPath = Application.persistentDataPath + "/Screen Grabs";
        if (!System.IO.Directory.Exists(folderPath))
        {
            System.IO.Directory.CreateDirectory(folderPath);
        }

        byte[] bytes = destTex.EncodeToPNG(); //convert texture png
        string newSaveLocation = folderPath + "/new - " + picName; //set new png path
        System.IO.File.WriteAllBytes (newSaveLocation, bytes); //save the texture file into .PNG



        //STEP 5 - Copy the preview sprite from the atlas to a new texture
        Texture2D previewFrame = new Texture2D( ((int)sprite_Preview.rect.width), ((int)sprite_Preview.rect.height) ); //w and h
        
        //copy part of atlas sprite to your custom texture (used as background...)
        Color[] pixels = sprite_Preview.texture.GetPixels( ((int)sprite_Preview.textureRect.x),
                                                           ((int)sprite_Preview.textureRect.y),
                                                           ((int)sprite_Preview.textureRect.width),
                                                           ((int)sprite_Preview.textureRect.height) );

        previewFrame.SetPixels (pixels);
        previewFrame.Apply ();

        previewFrame.SetPixels (x + 570, 0, w, w, pix); //necessary!
        previewFrame.Apply ();

        //convert the new saved texture to .JPG
        byte[] bytesPreview = previewFrame.EncodeToJPG();
        string previewLocation = folderPath + "/" + "puzzlePreview.jpg";
        System.IO.File.WriteAllBytes (previewLocation, bytesPreview); //save the texture file into .JPG




        //STEP 6 - DELETE THE TEMP TEXTURE IMAGES
        System.IO.File.Delete (screenshotPathLocation);
        System.IO.File.Delete (newSaveLocation);



        //STEP 7 - SHOW THE DIALOG where user is allowed to share the file
        dialogChoices.SetTrigger("spawn");
        Destroy (spinner);
    }

    private void DisplayPuzzle()
    {
        float factor = 1.25f;
        ColorTheme.GradientColor gradientColor = ColorTheme.GetCurrentGradientColor();
        Color gradient_bottomColor = gradientColor.bottom;
        color_clue_idle = new Color(80f/255f, 80f/255f, 80f/255f); 
        color_hint = new Color(gradient_bottomColor.r/factor, gradient_bottomColor.g/factor, gradient_bottomColor.b/factor);

        for (int i=0; i< questions.Length; i++)
        {
            string question = questions[i];

            Questions[i].GetComponent<Text>().text = question;
            Questions[i].GetComponent<Text>().color = color_clue_idle; //reset color

            Numerics[i].GetComponent<Text>().color = color_clue_idle; //reset color

            Answers[i].GetComponent<Text>().text = answers[i].Length.ToString() + "  Letters";
            Answers[i].GetComponent<Text>().color = color_hint;
        }

        if (isGameShare)
        {
            if (stageInfoScript.isDownloadGroup())
            {
                t_author.text = "'" + id + "', by " + author;
                t_shareCode.text = shareCode;
            }
            else
            {
                string groupName = stageInfoScript.getCurrentGroupName();
                int count = stageInfoScript.getCurrentStageNumber() + 1;
                string displayCount = count.ToString();

                string preview_groupText = groupName;
                if (!stageInfoScript.isPuzzleDay())
                {
                    preview_groupText += ", Stage " + displayCount;
                }

                t_author.text = preview_groupText; //puzzle fileName
                t_shareCode.gameObject.SetActive(false); //hide it
            }
        }
        else
        {
            t_author.text = "'" + id + "', by " + author;
            t_shareCode.text = shareCode;
        }
    }

    public void InitVariables()
    {
        //stage specific variables
        letter = new string[14];
        letterCount = new string[14];
        questions = new string[8];
        answers = new string[8];
        isSubmitted = false;
        shareCode = string.Empty;
    }



    
    public PuzzleDataContent LoadPuzzle_Serialize(string filePath, string stageName) //steps for using this prime function
    {
        Load(filePath);

        PuzzleDataContent puzzleData = FillPuzzleContent(stageName);

        return puzzleData;
    }
    private void Load(string fileName) //1
    {
        string puzzlePath = EditorVariables.GetPuzzleFilePath();
        string path = puzzlePath + "/" + s_stageName; //for testing

        string str = "";
        using(StreamReader sr = new StreamReader(path, Encoding.UTF8))
        {
            str = sr.ReadToEnd();
        }
        StringReader reader = new StringReader(str);

        //after reading the reader...
        ReadPuzzleFile(reader);
    }
    private PuzzleDataContent FillPuzzleContent(string stageName)
    {
        //puzzle specific variables
        PuzzleDataContent puzzleData = new PuzzleDataContent();
        puzzleData.fileName = stageName;
        puzzleData.id = id;
        puzzleData.author = author;
        puzzleData.percentage = percentage;
        puzzleData.letter = new string[14];
        puzzleData.letter = letter;

        puzzleData.letterCount = new string[14];
        puzzleData.letterCount = letterCount;

        puzzleData.questions = new string[8];
        puzzleData.questions = questions;

        puzzleData.answers = new string[8];
        puzzleData.answers = answers;

        puzzleData.isSubmitted = isSubmitted;
        puzzleData.shareCode = shareCode;

        return puzzleData;
    }


    void LoadPuzzle_Game()
    {
        PuzzleDataContent data = new PuzzleDataContent();

        if (stageInfoScript.isDownloadGroup())
        {
            data = GetPuzzleDataContent_Download(stageInfoScript.getCurrentStageNumber());
        }
        else
        {
            data = GetPuzzleDataContent(stageInfoScript.getCurrentGroup(), stageInfoScript.getCurrentStageNumber());
        }
        
        id = data.id; author = data.author; percentage = data.percentage; letter = data.letter; letterCount = data.letterCount; questions = data.questions; answers = data.answers; isSubmitted = data.isSubmitted; shareCode = data.shareCode;
    }
    GameDataContent GetGameDataContent()
    {
        string resourcePath = "Puzzles/gameData"; //1
        TextAsset file = (TextAsset) Resources.Load(resourcePath, typeof(TextAsset));
        if (file != null)
        {
            MemoryStream memoryStream = new MemoryStream(file.bytes); //2 open file
            GameDataContent content = new GameDataContent();
            BinaryFormatter deserializer = new BinaryFormatter(); //3 deserializer
            content = (GameDataContent) deserializer.Deserialize(memoryStream); //assign deserialized data to this variable

            return content;
        }
        
        return null;
    }
    GroupDataContent GetGroupDataContent(int groupID)
    {
        GameDataContent gameData = GetGameDataContent();
        if (gameData == null)
        {
            print ("***** COULD NOT OBTAIN GROUP DATA!!");
            return null;
        }

        return gameData.groupList[groupID];
    }
    PuzzleDataContent GetPuzzleDataContent(int groupID, int puzzleID)
    {
        GroupDataContent groupData = GetGroupDataContent(groupID);
        if (groupData == null) { 
            print ("***** ERROR: NO GROUP DATA!!"); 
            return null; 
        }

        return groupData.puzzleList[puzzleID];
    }
    PuzzleDataContent GetPuzzleDataContent_Download(int puzzleID)
    {
        return stageInfoScript.getDownloadPuzzleDataContent(puzzleID);
    }







    void Load_DailyPuzzle()
    {
        string puzzlePath = stageInfoScript.getPuzzleDayFilePath(); 
        
        string str = "";
        using(StreamReader sr = new StreamReader(puzzlePath, Encoding.UTF8))
        {
            str = sr.ReadToEnd();
        }
        StringReader reader = new StringReader(str);

        //after reading the reader...
        ReadPuzzleFile(reader);
    }

    void ReadPuzzleFile(StringReader reader)
    {
        string line;
        while ((line = reader.ReadLine()) != null) //readLine returns a line in the data
        {
            //Save Puzzle ID
            if (line.Equals("#id#"))
                id = reader.ReadLine();

            //Save Puzzle Author
            if (line.Equals("#author#"))
                author = reader.ReadLine();

            //Save Percentage
            if (line.Equals("#percentage#"))
                percentage = reader.ReadLine();
            

            //Save Letter Bank
            if (line.Equals("#letter bank#"))
            {
                for (int i=0; i< 14; i++)
                {
                    letter[i] = reader.ReadLine(); //letter
                    letterCount[i] = reader.ReadLine(); //letter count
                }
            }

            //Save questions
            if (line.Equals("#questions#"))
            {
                for (int i=0; i< 8; i++)
                {
                    questions[i] = reader.ReadLine();
                }
            }

            //Save answers
            if (line.Equals("#answers#"))
            {
                for (int i=0; i< 8; i++)
                {
                    answers[i] = reader.ReadLine();
                }
            }


            if (line.Equals("#submitted#"))
            {
                string tempSubmitted = reader.ReadLine();
                if (tempSubmitted == "YES")
                    tempSubmitted = "1";

                isSubmitted = ((int.Parse(tempSubmitted)) == 1) ? true : false;
            }


            if (line.Equals("#folderID#"))
            {
                shareCode = reader.ReadLine();
            }
        }
    }
}
