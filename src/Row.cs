/*
 * Holds a stored board row as a list of cells. The list is left null by the parameterless
 * constructor, filled with default cells by the width constructor, or loaded from JSON. When
 * written back, null entries keep their places.
 */
using System.Collections.Generic;

using Boomlagoon.JSON;

/// <summary>
/// One stored row of the board.
/// </summary>
[System.Serializable]
public class Row
{
	public List<CellConfig> cells;

	public Row()
	{
	}

	/// <summary>
	/// A row of width default cells.
	/// </summary>
	public Row(int index, int width)
	{
		cells = new List<CellConfig>();
		for (int i = 0; i < width; i++)	{
			cells.Add(LevelConfigBoard.GetDefaultCell());
		}
	}

	public static Row DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;
		var result = new Row();
		{
			var array = source.GetArray("cells");
			if (array != null)
			{
				result.cells = new List<CellConfig>();
				foreach (var sValue in array)
				{
					// A null or non-object element gives a null cell, and SerializeJson writes
					// that back as JSON null. A missing cells key leaves cells null.
					var value = CellConfig.DeserializeJson(sValue.Obj);
					result.cells.Add(value);
				}
			}
		}
		return result;
	}

	public JsonObject SerializeJson()
	{
		var result = new JsonObject();
		if (cells != null)
		{
			var arrayvalue = new JSONArray();
			foreach (var svalue in cells)
			{
				if (svalue != null)
					arrayvalue.Add(svalue.SerializeJson());
				else
					arrayvalue.Add(new JSONValue((JsonObject)null));
			}
			result.Add("cells", arrayvalue);
		}
		return result;
	}
}
