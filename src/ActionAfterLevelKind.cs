/// <summary>
/// Single-member enum, NextLevel, held by each level's actionAfterLevelKind field.
/// </summary>
public enum ActionAfterLevelKind
{
	NextLevel
}
