/*
 * Checks the bundled puzzle data in two ways. The crunch command must rebuild gameData.dat byte
 * for byte equal to the shipped gameData.bytes, matching every stage text file. Every shipped
 * puzzle must also be solvable from its own letter bank. Bundle deserialises either file with
 * BinaryFormatter, and Section reads the lines that follow a marker in a puzzle text file.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class PuzzleTests : GameTest
{
	static string Puzzles { get { return Path.Combine(Application.dataPath, "Resources", "Puzzles"); } }

	static GameDataContent Bundle(string file)
	{
		using (FileStream stream = File.OpenRead(file)) return (GameDataContent)new BinaryFormatter().Deserialize(stream);
	}

	// the lines after a #section# of a puzzle file
	static string[] Section(string[] lines, string tag, int count)
	{
		// Takes count lines after the first line equal to tag; with no such line the result is
		// empty.
		return lines.SkipWhile(l => l != tag).Skip(1).Take(count).ToArray();
	}

	[Fact]
	public void CrunchBundlesEveryStageFileAsTheShippedGameData()
	{
		Host.Start();
		Run("crunch");

		string made = Path.Combine(dataPath, "gameData.dat");
		Assert.Equal(File.ReadAllBytes(Path.Combine(Puzzles, "gameData.bytes")), File.ReadAllBytes(made));
		GameDataContent game = Bundle(made);
		Assert.Equal(Stages.groupNames, game.groupList.Select(g => g.groupName));
		Assert.Equal(15, game.groupCount);
		for (int g = 0; g < game.groupCount; g++) {
			// Each group's stage list is read by reflection from a static field named Group_ and a
			// two-digit number, e.g. g 0 reads Group_01 and g 14 reads Group_15.
			string[] stages = (string[])typeof(Stages).GetField("Group_" + (g + 1).ToString("00")).GetValue(null);
			Assert.Equal(stages, game.groupList[g].puzzleList.Select(p => p.fileName));
			Assert.Equal(stages.Length, game.groupList[g].puzzleCount);
			foreach (PuzzleDataContent p in game.groupList[g].puzzleList) {
				string[] lines = File.ReadAllLines(Path.Combine(Puzzles, Stages.groupNames[g], p.fileName + ".txt"));
				Assert.Equal(p.fileName, Section(lines, "#id#", 1)[0]);
				// The text's letter bank is 28 lines alternating letter and count; zipping the two
				// arrays and flattening gives that same order, e.g. A, 3, B, 1.
				Assert.Equal(Section(lines, "#letter bank#", 28), p.letter.Zip(p.letterCount, (l, c) => new[] { l, c }).SelectMany(x => x));
				Assert.Equal(Section(lines, "#questions#", 8), p.questions);
				Assert.Equal(Section(lines, "#answers#", 8), p.answers);
			}
		}
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void EveryShippedPuzzleIsSolvableFromItsOwnLetterBank()
	{
		foreach (GroupDataContent group in Bundle(Path.Combine(Puzzles, "gameData.bytes")).groupList) {
			foreach (PuzzleDataContent p in group.puzzleList) {
				string name = group.groupName + "/" + p.fileName;
				Assert.Equal(14, p.letter.Length);
				Assert.True(p.questions.All(q => q != "blank" && q.Length > 0), name);
				Assert.True(p.answers.All(a => a.Length > 0 && a.All(c => c >= 'A' && c <= 'Z')), name);
				// each letter pressed uses one from its capsule's count, across all eight answers
				foreach (char c in p.answers.SelectMany(a => a).Distinct()) {
					// Several capsules may hold the same letter, so their counts are summed; that
					// letter's use across all eight answers must not exceed the total.
					int bank = Enumerable.Range(0, 14).Where(i => p.letter[i] == c.ToString()).Sum(i => int.Parse(p.letterCount[i]));
					Assert.True(p.answers.Sum(a => a.Count(x => x == c)) <= bank, name + ": " + c);
				}
			}
		}
	}
}
