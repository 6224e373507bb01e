using Boomlagoon.JSON;

/// <summary>
/// One cell of the test grid or of a tutorial step's grid; the level reads none of its fields.
/// </summary>
[System.Serializable]
public class TestCell
{
	public static TestCell DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;
		var result = new TestCell();
		return result;
	}

	public JsonObject SerializeJson()
	{
		var result = new JsonObject();
		return result;
	}
}
