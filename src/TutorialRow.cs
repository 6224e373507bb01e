using System.Collections.Generic;

using Boomlagoon.JSON;

/// <summary>
/// One row of a tutorial step, in the shape of the board row at the same index.
/// </summary>
[System.Serializable]
public class TutorialRow
{
	public List<TestCell> cells;

	public TutorialRow()
	{
	}

	/// <summary>
	/// A row of width empty cells.
	/// </summary>
	public TutorialRow(int index, int width)
	{
		cells = new List<TestCell>();
		for (int i = 0; i < width; i++)	{
			cells.Add(new TestCell());
		}
	}

	public static TutorialRow DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;
		var result = new TutorialRow();
		{
			var array = source.GetArray("cells");
			if (array != null)
			{
				result.cells = new List<TestCell>();
				foreach (var sValue in array)
				{
					var value = TestCell.DeserializeJson(sValue.Obj);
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
