/// <summary>
/// Ways a level can be lost; GetLostTargetText takes one.
/// </summary>
public enum LostCondition
{
	None,
	TimeOut,
	MovesOut,
	ManualLost
}
