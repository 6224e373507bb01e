/// <summary>
/// Single-member enum, None, held by each level's levelDifficultyCategory field.
/// </summary>
public enum LevelDifficultyCategory
{
	None
}
