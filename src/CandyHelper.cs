public static class CandyHelper
{
	/// <summary>
	/// The count and the item's word, such as "3 cakes"; empty for ItemKind.None.
	/// </summary>
	public static string GetItemCountDescription(ItemCount itemCount)
	{
		if (itemCount.itemKind == ItemKind.None)
			return string.Empty;
		return LanguageUtils.GetUnits(itemCount.count, itemCount.count.ToString(), itemCount.itemKind.ToString(), "{0} {1}");
	}
}
