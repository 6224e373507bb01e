using Boomlagoon.JSON;

/// <summary>
/// One row of a tutorial step, in the shape of the board row at the same index: a row of empty
/// cells, as the test grid's.
/// </summary>
[System.Serializable]
public class TutorialRow : TestRow
{
	public TutorialRow()
	{
	}

	public TutorialRow(int index, int width) : base(index, width)
	{
	}

	public static new TutorialRow DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;
		var result = new TutorialRow();
		result.cells = TestRow.DeserializeJson(source).cells;
		return result;
	}
}
