/// <summary>
/// Single-member enum, None, held by each level's backgroundKind field.
/// </summary>
public enum BackgroundKind
{
	None
}
