/*
 * Carries no fields: any JSON object loads as a new instance, null as null, and it saves as {}.
 */
using Boomlagoon.JSON;

[System.Serializable]
public class LevelRequirements
{
	public static LevelRequirements DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;
		var result = new LevelRequirements();
		return result;
	}

	public JsonObject SerializeJson()
	{
		var result = new JsonObject();
		return result;
	}
}
