/*
 * xUnit tests of LevelConfig that cover JSON loading and saving, goal texts, dynamic-difficulty
 * limits, grid padding and offsets, board counts, hashes, legacy-format rewriting, row edits and
 * integrity errors. Most build a level from a JSON fragment through Load, which wraps the fragment
 * in braces and names the level level1; the integrity messages quote that name. Board is a shared
 * fixture whose offsets place the logical 3x2 board inside larger stored rows.
 */
using System.Linq;

using Xunit;

public class LevelConfigTests
{
	// A 3x2 board shifted by one column and one row inside 3 stored rows of 4 cells; its last cell is unavailable.
	const string Board = "\"numberOfColumns\":3,\"numberOfRows\":2,\"offsetX\":1,\"offsetY\":1,\"rows\":["
		+ "{\"cells\":[{\"cellKind\":\"Jelly1\",\"isAvalable\":true},{},{},{}]},"
		+ "{\"cells\":[{},{\"cellKind\":\"Jelly1\",\"isAvalable\":true},{\"startItem\":\"Chocolate\",\"isAvalable\":true},{\"startItem\":\"Cake\",\"isAvalable\":true}]},"
		+ "{\"cells\":[{},{\"cellKind\":\"MovingJelly\",\"startItem\":\"Creme2\",\"isAvalable\":true},{\"startItem\":\"NormalWithChangeling\",\"isAvalable\":true},{\"cellKind\":\"Jelly2\",\"startItem\":\"Creme1\",\"changeling\":true}]}]";

	static LevelConfig Load(string json)
	{
		return LevelConfig.Deserialize("{" + json + "}", new LevelConfig { name = "level1" });
	}

	[Fact]
	public void LoadFillsEveryKindOfField()
	{
		// Zoë checks plain non-ASCII text. follow holds a backslash-u escape inside the JSON
		// string, which the Utils decoding turns into Cake. Bogus and NoSuchCondition match no
		// enum name, so they are expected to fall back to None.
		var level = LevelConfig.Deserialize("{" + Board + ",\"author\":\"Zoë\",\"follow\":\"\\\\u0043ake\",\"follows\":[\"Cake\",\"Bogus\"],"
			+ "\"WinCondition\":\"NoSuchCondition\",\"TargetCandies\":[{\"itemKind\":\"Cake\",\"count\":3}],\"tutorial\":[{\"rows\":[{\"cells\":[{}]}]}],"
			+ "\"test\":{\"rows\":[{\"cells\":[{},{}]}]}}", new LevelConfig { addTimeForEveryMove = 2.5f });

		Assert.Equal("Zoë", level.author);
		Assert.Equal(ItemKind.Cake, level.follow);
		Assert.Equal(new[] { ItemKind.Cake, ItemKind.None }, level.follows);
		Assert.Equal(WinCondition.None, level.WinCondition);
		Assert.Equal(2.5f, level.addTimeForEveryMove);
		Assert.Equal(CellKind.Jelly1, level.rows[1].cells[1].cellKind);
		Assert.Equal(3, level.TargetCandies.Single().count);
		Assert.Single(level.tutorial.Single().rows);
		Assert.Equal(2, level.test.rows.Single().cells.Count);
	}

	[Fact]
	public void SaveLoadsBackTheSame()
	{
		var level = Load(Board + ",\"author\":\"Zoë\",\"WinCondition\":\"Scores\",\"MoveLimit\":20,\"secondStarKoef\":1.5,\"follows\":[\"Cake\"],\"tutorial\":[{\"rows\":[]}]");
		var saved = level.Serialize();

		Assert.Contains("\"WinCondition\":\"Scores\"", saved);
		Assert.Contains("\"secondStarKoef\":1.5", saved);
		// Saving the reloaded level must give identical text, so a load-save cycle loses and
		// reorders nothing.
		Assert.Equal(saved, LevelConfig.Deserialize(saved, new LevelConfig()).Serialize());
	}

	[Fact]
	public void GoalTextsNameItemsScoreTimeAndMoves()
	{
		var level = Load("\"WinCondition\":\"CollectTargetItems\",\"MoveLimit\":20,\"TimeLimit\":90,"
			+ "\"TargetCandies\":[{\"itemKind\":\"Cake\",\"count\":3},{\"itemKind\":\"None\",\"count\":5},{\"itemKind\":\"Normal\",\"count\":1}]");

		// The None entry is expected to leave an empty line, since CandyHelper gives empty text
		// for it. 90 seconds show as 1:30, in ToFullStringTime's m:ss form.
		Assert.Equal("Collect:\n3 cakes\n\n1 candy\nin 1:30 and 20 moves.", level.GetFullTargetText());
		Assert.Equal("Collect:\n3 cakes\n\n1 candy", level.GetShortTargetText());
		Assert.Equal("Out of moves!\nStill to collect:\n3 cakes\n1 candy", level.GetLostTargetText(LostCondition.MovesOut));
		Assert.Equal("Still to collect:\n3 cakes\n1 candy", level.GetLostTargetText(LostCondition.None));

		var scores = Load("\"WinCondition\":\"Scores\",\"TargetScore\":5000,\"MoveLimit\":1");
		Assert.Equal("Score 5000 points in 1 move.", scores.GetFullTargetText());
	}

	[Fact]
	public void FailedTriesRaiseTheLimitsByTheBonusEachInterval()
	{
		var level = Load("\"id\":\"dynamic\",\"WinCondition\":\"Scores\",\"TargetScore\":10,\"MoveLimit\":20,\"TimeLimit\":90,"
			+ "\"dynamicDifficultyBonus\":0.1,\"dynamicDifficultyFailInterval\":2");
		// failedTries is static and keyed by level id, so the id dynamic keeps this test's counts
		// apart. 1 fail over an interval of 2 is 0 steps, so no bonus.
		GlobalLogic.failedTries["dynamic"] = 1;
		Assert.Equal("Score 10 points in 1:30 and 20 moves.", level.GetFullTargetText());

		GlobalLogic.failedTries["dynamic"] = 4;
		// 4 fails is 2 steps. 20 moves become 20 + round(20 × 0.1 × 2) = 24, and 90 seconds become
		// 90 + 18 = 108, shown as 1:48.
		Assert.Equal("Score 10 points in 1:48 and 24 moves.", level.GetFullTargetText());

		level.dynamicDifficultyFailInterval = 0;
		Assert.Equal("Score 10 points in 1:30 and 20 moves.", level.GetFullTargetText());
	}

	[Fact]
	public void CheckPadsTheGridAndCellsAreReadThroughTheOffsets()
	{
		var level = Load("\"numberOfColumns\":3,\"numberOfRows\":2,\"offsetX\":1,\"offsetY\":1,\"rows\":[{\"cells\":[{},{}]}]");
		// Check is expected to pad the one stored row of 2 cells to 3 rows of 4 cells, room for
		// the 3x2 board shifted one row and one column.
		level.Check();

		Assert.Equal(3, level.rows.Count);
		Assert.All(level.rows, row => Assert.Equal(4, row.cells.Count));
		// GetCell(x, y) is expected to read stored rows[y + 1].cells[x + 1].
		Assert.Same(level.rows[1].cells[1], level.GetCell(0, 0));
		Assert.Same(level.rows[2].cells[3], level.GetCell(2, 1));
		Assert.Equal(ItemKind.Normal, level.GetCell(2, 1).startItem);
		var testCell = level.GetTestCell(2, 1);
		Assert.Same(level.test.rows[2].cells[3], testCell);
		Assert.Equal(3, level.test.rows.Count);
	}

	[Fact]
	public void CountsCoverTheLogicalBoardOnly()
	{
		var level = Load(Board);

		// Each count is expected to be 1. The Jelly1 in stored row 0 lies outside the offsets, and
		// the last stored cell, which loads unavailable because it has no isAvalable key, adds
		// neither its Jelly2, its Creme1 nor its changeling.
		Assert.Equal(1, level.GetTotalNoOfJellies());
		Assert.Equal(1, level.GetTotalNoOfChocolate());
		Assert.Equal(1, level.GetTotalNoOfMovingJellies());
		Assert.Equal(1, level.GetTotalNoOfCakes());
		Assert.Equal(1, level.GetTotalNoOfCreme());
		Assert.Equal(1, level.GetTotalNoOfChangelings());
	}

	[Fact]
	public void StructureHashFollowsCellsAndFullHashFollowsSettingsToo()
	{
		var level = Load(Board + ",\"MoveLimit\":20,\"TargetScore\":100");
		var structure = level.GetStructureHash();
		var full = level.GetFullHash();
		var reloaded = LevelConfig.Deserialize(level.Serialize(), new LevelConfig());
		Assert.Equal(structure, reloaded.GetStructureHash());
		Assert.Equal(full, reloaded.GetFullHash());

		level.MoveLimit = 25;
		level.TargetScore = 200;
		// MoveLimit and TargetScore change only the full hash.
		Assert.Equal(structure, level.GetStructureHash());
		Assert.NotEqual(full, level.GetFullHash());

		full = level.GetFullHash();
		// Both hashes are expected to change, even though rows[0].cells[0] lies outside the
		// offsets.
		level.rows[0].cells[0].cellKind = CellKind.Jelly2;
		Assert.NotEqual(structure, level.GetStructureHash());
		Assert.NotEqual(full, level.GetFullHash());
	}

	[Fact]
	public void FixLevelFormatRewritesLegacyCellsOnce()
	{
		var level = Load("\"rows\":[{\"cells\":[{\"cellKind\":\"Chocolate\"},{\"cellKind\":\"ChocolateGenerator\"},{\"cellKind\":\"Creme3\"},"
			+ "{\"cellKind\":\"Creme12\"},{\"cellKind\":\"Creme14\",\"startItem\":\"NormalWithChangeling\"},{\"cellKind\":\"Jelly1\"}]}]");

		// Legacy cell kinds are expected to move into start items. Chocolate cells become Normal
		// with the matching item, Creme3 and Creme12 give Creme1, Creme14 gives Creme2, and the
		// last two also become Jelly2. NormalWithChangeling sets changeling. The second call finds
		// nothing left and returns false.
		Assert.True(level.FixLevelFormat());
		var cells = level.rows[0].cells;
		Assert.Equal(new[] { CellKind.Normal, CellKind.Normal, CellKind.Normal, CellKind.Jelly2, CellKind.Jelly2, CellKind.Jelly1 }, cells.Select(c => c.cellKind));
		Assert.Equal(new[] { ItemKind.Chocolate, ItemKind.ChocolateGenerator, ItemKind.Creme1, ItemKind.Creme1, ItemKind.Creme2, ItemKind.None }, cells.Select(c => c.startItem));
		Assert.True(cells[4].changeling);
		Assert.False(level.FixLevelFormat());
	}

	[Fact]
	public void AddAndRemoveRowKeepTheGridsInShape()
	{
		var level = Load(Board + ",\"test\":{\"rows\":[{\"cells\":[{},{},{},{}]},{\"cells\":[{},{},{},{}]},{\"cells\":[{},{},{},{}]}]},"
			+ "\"tutorial\":[{\"rows\":[{\"cells\":[{},{},{},{}]},{\"cells\":[{},{},{},{}]},{\"cells\":[{},{},{},{}]}]}]");

		// AddRow(1) is expected to insert a 4-cell row into the board, the test grid and each
		// tutorial step, and to raise numberOfRows.
		level.AddRow(1);
		Assert.Equal(3, level.numberOfRows);
		Assert.Equal(4, level.rows.Count);
		Assert.Equal(4, level.rows[1].cells.Count);
		Assert.Equal(4, level.test.rows[1].cells.Count);
		Assert.Equal(4, level.tutorial[0].rows[1].cells.Count);
		Assert.Equal(4, level.test.rows.Count);
		Assert.Equal(4, level.tutorial[0].rows.Count);

		level.RemoveRow(0);
		Assert.Equal(2, level.numberOfRows);
		Assert.Equal(3, level.rows.Count);
		Assert.Equal(3, level.test.rows.Count);
		Assert.Equal(3, level.tutorial[0].rows.Count);
	}

	[Fact]
	public void IntegrityReportsGoalsThatCannotBeWon()
	{
		// Swapping Chocolate for Cake in Board leaves DestroyAllChocolate with nothing to destroy,
		// so an error quoting level1 is expected.
		Assert.Equal("0 chocolate in level1", Load(Board.Replace("Chocolate", "Cake") + ",\"WinCondition\":\"DestroyAllChocolate\"").GetIntegrityCheckError());
		Assert.Null(Load(Board + ",\"WinCondition\":\"DestroyAllChocolate\"").GetIntegrityCheckError());
		Assert.Equal("0 target candies in level1", Load("\"WinCondition\":\"ShowTargetItems\"").GetIntegrityCheckError());
		Assert.Null(Load("\"WinCondition\":\"ShowTargetItems\",\"TargetCandies\":[{\"itemKind\":\"Cake\",\"count\":1}]").GetIntegrityCheckError());
	}
}
