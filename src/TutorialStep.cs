/*
 * Holds one tutorial step as a list of TutorialRow, read from a JSON object's rows array and
 * written back; Serialize gives the text form.
 */
using System.Collections.Generic;

using Boomlagoon.JSON;

/// <summary>
/// One step of the level's tutorial, with a grid of one row per board row.
/// </summary>
[System.Serializable]
public class TutorialStep
{
	public List<TutorialRow> rows;

	public static TutorialStep DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;
		var result = new TutorialStep();
		{
			var array = source.GetArray("rows");
			if (array != null)
			{
				result.rows = new List<TutorialRow>();
				foreach (var sValue in array)
				{
					// Each row loads through TutorialRow, which takes TestRow's cell list. A null
					// or non-object element becomes a null row, and a missing rows key leaves rows
					// null.
					var value = TutorialRow.DeserializeJson(sValue.Obj);
					result.rows.Add(value);
				}
			}
		}
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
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
