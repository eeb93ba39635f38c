/*
 * The player's save data. StageInfo writes each tree with BinaryFormatter under persistentDataPath:
 * GameData in playerData.dat, DailyPuzzleData in dailyPuzzleData.dat and DownloadPuzzleData in
 * downloadPuzzleData.dat. A PuzzleData holds one stage's progress: its state (StageInfo.STAGE_STATE),
 * the hints used, one answer bit per solved clue (255 is won) and the seconds played.
 */
using System.Collections.Generic;

/*
 * PLAYER DATA
 */
[System.Serializable]
public class PuzzleData
{
	public int state;
	public int hints;
	public byte answers;
	public float seconds;
}

[System.Serializable]
public class GroupData
{
	public bool locked;
	public bool isBeat;
	public int stageCount;
	public PuzzleData[] puzzleData;
}

[System.Serializable]
public class RateGame
{
	public bool gameIsRated;
	public bool neverAsk;
	public int lastTimeAskedAt;
}

[System.Serializable]
public class GameOptions
{
	public bool audioIsOn;
	public int bgColorSet;
	public RateGame rateGame;
}

[System.Serializable]
public class GamePurchases
{
	public bool removeAds;

	public bool addHint_1;
	public bool addHint_2;
	public bool addHint_3;
	public bool addHint_4;
	public bool addHint_5;

	public bool hasUnlimitedHints;
	public bool hasRevealAnswers;

	public bool hasAddLevels_1;
	public bool hasAddLevels_2;
	public bool hasAddLevels_3;
	public bool hasAddLevels_4;
	public bool hasAddLevels_5;
	public bool hasAddLevels_6;
	public bool hasAddLevels_7;
	public bool hasAddLevels_8;
	public bool hasAddLevels_9;
	public bool hasAddLevels_10;
	public bool hasAddLevels_11;
	public bool hasAddLevels_12;
	public bool hasAddLevels_13;
	public bool hasAddLevels_14;
}

[System.Serializable]
public class GameData
{
	public int groupCount;
	public List<GroupData> groupData;

	public float version_num;
	public float version_decimal;
	public float version_sub_decimal;

	public bool isEditorUnlocked;
	public bool isGameVisited;
	public bool isEditorVisited;
	public bool isDailyPuzzleVisited;
	public bool isClueWord2_Ad_Shown;

	public GameOptions gameOptions;
	public GamePurchases gamePurchases;
}

/*
 * DAILY PUZZLES - a slot for every day of every year played
 */
[System.Serializable]
public class DailyPuzzle_DayData
{
	public int day;
	public bool obtained;
	public PuzzleData puzzleData;
}

[System.Serializable]
public class DailyPuzzle_MonthData
{
	public int month;
	public List<DailyPuzzle_DayData> dayData;
}

[System.Serializable]
public class DailyPuzzle_YearData
{
	public int year;
	public List<DailyPuzzle_MonthData> monthData;
}

[System.Serializable]
public class DailyPuzzleData
{
	public bool dailyPuzzleButtonLocked;
	public List<DailyPuzzle_YearData> yearData;
}

/*
 * DOWNLOADS - puzzleInfoList[i] is the progress of puzzleContent's i-th puzzle
 */
[System.Serializable]
public class DownloadPuzzleInfo
{
	public PuzzleData puzzleData;
}

[System.Serializable]
public class DownloadPuzzleData
{
	public bool downloadPuzzleButtonLocked;
	public List<DownloadPuzzleInfo> puzzleInfoList;
	public GameDataContent puzzleContent;
}
