/*
 * Checks that the first start converts an older version's save, given as PlayerPrefs.txt entries
 * plus files under "Saved Files", into the current playerData.dat, editData.dat and "Editor
 * Files", and that a later start does not convert again. SavedGame reads playerData.dat back with
 * BinaryFormatter. SavedFile writes one older-format puzzle, marked submitted with a folder ID,
 * before StartGame runs. Without older prefs, nothing is moved and the conversion flag stays 0.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class ConversionTests : GameTest
{
	GameData SavedGame()
	{
		using (FileStream file = File.OpenRead(Path.Combine(dataPath, "playerData.dat")))
			return (GameData)new BinaryFormatter().Deserialize(file);
	}

	string SavedFile(string name)
	{
		Directory.CreateDirectory(Path.Combine(dataPath, "Saved Files"));
		string path = Path.Combine(dataPath, "Saved Files", name);
		File.WriteAllText(path, "#id#\nold\n\n#author#\nme\n\n#submitted#\nYES\n\n#folderID#\nabc\n");
		return path;
	}

	[Fact]
	public void TheFirstStartConvertsAnOlderVersionsSaveOnce()
	{
		// puzzle-2 and puzzle-9 were the 1st and 4th of Group I; now they are the 2nd and 9th
		File.WriteAllLines(Path.Combine(dataPath, "PlayerPrefs.txt"), new[] {
			"Version\t1.5", "SAVE_DATA puzzle-2\t2", "SAVE_DATA puzzle-2 Answers\t255",
			"SAVE_DATA puzzle-9\t1", "SAVE_DATA puzzle-9 Answers\t5", "SAVE_DATA puzzle-9 Hints\t2",
			"isAddHint_Purchased\t1", "Editor Unlocked\t1", "edit file unique id\t4", "Skin Type\t0" });
		string oldFile = SavedFile("my puzzle.txt");

		StartGame();

		GameData game = SavedGame();
		Assert.Equal(6, game.groupData.Count);
		PuzzleData[] group = game.groupData[0].puzzleData;
		// State 2 from puzzle-2 lands at index 1 and state 1 from puzzle-9 at index 8; the range
		// limits the check to the group's first nine puzzles.
		Assert.Equal(new[] { 0, 2, 0, 0, 0, 0, 0, 0, 1 }, System.Array.ConvertAll(group, p => p.state)[0..9]);
		Assert.Equal(255, group[1].answers);
		Assert.Equal(5, group[8].answers);
		Assert.Equal(2, group[8].hints);
		Assert.True(game.gamePurchases.addHint_1);
		Assert.True(game.isEditorUnlocked);
		// The old skin type 0 is expected as background colour set 5.
		Assert.Equal(5, game.gameOptions.bgColorSet);
		Assert.False(File.Exists(oldFile));
		// The moved file comes out unsubmitted: its YES becomes 0.
		Assert.Contains("#submitted#\n0\n", File.ReadAllText(Path.Combine(dataPath, "Editor Files", "my puzzle.txt")));
		using (FileStream file = File.OpenRead(Path.Combine(dataPath, "Editor Files", "editData.dat")))
			Assert.Equal(4, ((EditData)new BinaryFormatter().Deserialize(file)).uniqueID);

		Run("quit");
		// A second older file written after the first conversion must stay where it is; with the
		// log message, this shows that the conversion did not run again.
		oldFile = SavedFile("later.txt");
		StartGame();
		Assert.Contains("NO NEED TO CONVERT - ALREADY DONE!", log.ToString());
		Assert.True(File.Exists(oldFile));
		Assert.Equal(2, SavedGame().groupData[0].puzzleData[1].state);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void WithoutAnOlderVersionsSaveNothingIsConverted()
	{
		string oldFile = SavedFile("my puzzle.txt");
		StartGame();

		Assert.Contains("NO NEED TO CONVERT FROM PREVIOUS VERSION", log.ToString());
		// Without a conversion the save holds one group, against six after it.
		Assert.Single(SavedGame().groupData);
		Assert.True(File.Exists(oldFile));
		Assert.Equal(0, PlayerPrefs.GetInt("conversionAlreadyDone"));
		Assert.Empty(Player.errors);
	}
}
