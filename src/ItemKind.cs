/// <summary>
/// Kinds of item a cell can start with or a goal can count.
/// </summary>
public enum ItemKind
{
	None,
	Normal,
	NormalWithChangeling,
	Chocolate,
	ChocolateGenerator,
	Cake,
	Creme1,
	Creme2,
	Creme3,
	Creme4
}
