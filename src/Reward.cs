/*
 * Carries no fields: any JSON object loads as a new instance, null as null, and it saves as {}.
 */
using Boomlagoon.JSON;

[System.Serializable]
public class Reward
{
	public static Reward DeserializeJson(JsonObject source)
	{
		if (source == null)
			return null;
		var result = new Reward();
		return result;
	}

	public JsonObject SerializeJson()
	{
		var result = new JsonObject();
		return result;
	}
}
