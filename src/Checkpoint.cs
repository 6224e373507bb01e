/*
 * Carries no fields: DeserializeJson turns any JSON object into a new instance and null into null,
 * and SerializeJson writes {}.
 */
using Boomlagoon.JSON;

[System.Serializable]
public class Checkpoint
{
	public static Checkpoint DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;
		var result = new Checkpoint();
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		var result = new JsonObject();
		return result;
	}
}
