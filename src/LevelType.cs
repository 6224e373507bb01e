/// <summary>
/// Single-member enum, Normal, held by each level's levelType field.
/// </summary>
public enum LevelType
{
	Normal
}
