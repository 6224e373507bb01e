using System.Collections.Generic;

using Boomlagoon.JSON;

/// <summary>
/// One row of the test grid, in the shape of the board row at the same index.
/// </summary>
[System.Serializable]
public class TestRow
{
	public List<TestCell> cells;

	public TestRow()
	{
	}

	/// <summary>
	/// A row of width empty cells.
	/// </summary>
	public TestRow(int index, int width)
	{
		cells = new List<TestCell>();
		for (int i = 0; i < width; i++)	{
			cells.Add(new TestCell());
		}
	}

	public static TestRow DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;
		var result = new TestRow();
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
