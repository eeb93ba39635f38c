/*
 * Creates a StageInfo on a new GameObject, which must write the three save files. It then sets the
 * background colour, resets and creates another StageInfo to check that the colour and the
 * defaults are read back. It also opens the daily save and checks today's day entry, indexed by
 * month and day minus one.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
	static StageInfo StartStageInfo()
	{
		return new GameObject("LoadStageInfo").AddComponent<StageInfo>();
	}

	[Fact]
	public void NewGameWritesTheSaveFilesAndTheNextStartReadsThemBack()
	{
		StageInfo stageInfo = StartStageInfo();
		foreach (string file in new[] { "playerData.dat", "dailyPuzzleData.dat", "downloadPuzzleData.dat" })
			Assert.True(File.Exists(Path.Combine(dataPath, file)), file);
		stageInfo.setBGColor(3);

		Player.Reset();
		stageInfo = StartStageInfo();

		Assert.Equal(3, stageInfo.getBGColor());
		Assert.False(stageInfo.getGroupLockState(0));
		Assert.True(stageInfo.isAudioOn());
		Assert.Equal(Stages.Group_01.Length, stageInfo.getGroupStageCount(0));
		using (FileStream file = File.OpenRead(Path.Combine(dataPath, "dailyPuzzleData.dat")))
		{
			DailyPuzzleData daily = (DailyPuzzleData)new BinaryFormatter().Deserialize(file);
			DateTime today = DateTime.Now;
			DailyPuzzle_YearData year = daily.yearData.Find(y => y.year == today.Year);
			Assert.Equal(today.Day, year.monthData[today.Month - 1].dayData[today.Day - 1].day);
		}
		Assert.Empty(Player.errors);
	}
}
