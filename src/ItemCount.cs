/*
 * Holds one goal entry, an item kind and its count, and loads it from JSON and saves it back. A
 * kind name that fails to parse is logged and leaves None.
 */
using System;

using UnityEngine;

using Boomlagoon.JSON;

/// <summary>
/// How many items of one kind a level asks for.
/// </summary>
[System.Serializable]
public class ItemCount
{
	public ItemKind itemKind;
	public int count;

	public static ItemCount DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;
		var result = new ItemCount();
		result.itemKind = ItemKind.None;
		try	{
			var s = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("itemKind"));
			if (s != String.Empty)
				result.itemKind = (ItemKind)Enum.Parse(typeof(ItemKind), s);

		} catch (Exception e) {
			Debug.LogError("Enum parse error " + e);
		}
		// A missing or non-numeric count loads as 0, which SerializeJson omits, so it round-trips.
		// 2.7 truncates to 2.
		result.count = (int)source.GetLong("count");
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		var result = new JsonObject();
		result.Add("itemKind", Utils.EncodeNonAsciiCharacters(itemKind.ToString()));
		if (count != 0)
			result.Add("count", (long)count);
		return result;
	}
}
