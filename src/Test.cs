/*
 * Holds the level's test grid as a list of TestRow, loaded from JSON and saved back the same way
 * Row handles its cells.
 */
using System.Collections.Generic;

using Boomlagoon.JSON;

/// <summary>
/// The test grid of a level, one row per board row.
/// </summary>
[System.Serializable]
public class Test
{
	public List<TestRow> rows = new List<TestRow>();

	public static Test DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;
		var result = new Test();
		{
			var array = source.GetArray("rows");
			if (array != null)
			{
				// The list is replaced only when rows is an array; otherwise the empty initializer
				// list stays, so a loaded Test never has null rows.
				result.rows = new List<TestRow>();
				foreach (var sValue in array)
				{
					var value = TestRow.DeserializeJson(sValue.Obj);
					result.rows.Add(value);
				}
			}
		}
		return result;
	}

	public JsonObject SerializeJson()
	{
		var result = new JsonObject();
		if (rows != null)
		{
			var arrayvalue = new JSONArray();
			foreach (var svalue in rows)
			{
				if (svalue != null)
					arrayvalue.Add(svalue.SerializeJson());
				else
					arrayvalue.Add(new JSONValue((JsonObject)null));
			}
			result.Add("rows", arrayvalue);
		}
		return result;
	}
}
