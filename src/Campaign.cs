/// <summary>
/// Single-member enum, None, held by each level's Campaign field.
/// </summary>
public enum Campaign
{
	None
}
