/*
 * Holds one board cell's kind, start item and two flags, and reads and writes them as a JSON
 * object. Enum values travel as their names, passed through the Utils escaping. A name that fails
 * to parse is logged and leaves the default.
 */
using System;

using UnityEngine;

using Boomlagoon.JSON;

[System.Serializable]
public class CellConfig
{
	public CellKind cellKind;
	public ItemKind startItem;
	public bool changeling;
	public bool isAvalable = true;

	public static CellConfig DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;
		var result = new CellConfig();
		result.cellKind = CellKind.Normal;
		try	{
			var s = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("cellKind"));
			if (s != String.Empty)
				result.cellKind = (CellKind)Enum.Parse(typeof(CellKind), s);

		} catch (Exception e) {
			Debug.LogError("Enum parse error " + e);
		}
		result.startItem = ItemKind.None;
		try	{
			var s = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("startItem"));
			if (s != String.Empty)
				result.startItem = (ItemKind)Enum.Parse(typeof(ItemKind), s);

		} catch (Exception e) {
			Debug.LogError("Enum parse error " + e);
		}
		result.changeling = source.GetBoolean("changeling");
		// GetBoolean gives false for a missing key, so loading overrides the true initializer.
		// SerializeJson leaves the key out for every unavailable cell, and such a cell loads back
		// as unavailable.
		result.isAvalable = source.GetBoolean("isAvalable");
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		var result = new JsonObject();
		result.Add("cellKind", Utils.EncodeNonAsciiCharacters(cellKind.ToString()));
		result.Add("startItem", Utils.EncodeNonAsciiCharacters(startItem.ToString()));
		if (changeling != false)
			result.Add("changeling", changeling);
		if (isAvalable != false)
			result.Add("isAvalable", isAvalable);
		return result;
	}
}
