// Replacement for the Boomlagoon.JSON library, which no package registry serves: only the members
// that the project calls, handing parsing and writing on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using Nodes = System.Text.Json.Nodes;

namespace Boomlagoon.JSON
{
	public class JsonObject
	{
		static readonly JsonSerializerOptions writeOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		internal readonly Nodes.JsonObject node;

		public JsonObject() : this(new Nodes.JsonObject())
		{
		}

		internal JsonObject(Nodes.JsonObject node)
		{
			this.node = node;
		}

		public static JsonObject Parse(string text)
		{
			return new JsonObject(Nodes.JsonNode.Parse(text).AsObject());
		}

		Nodes.JsonValue GetValue(string key)
		{
			return node[key] as Nodes.JsonValue;
		}

		/// <summary>double.NaN when the key is missing or holds no number.</summary>
		public double GetNumber(string key)
		{
			double number;
			var value = GetValue(key);
			return value != null && value.TryGetValue(out number) ? number : double.NaN;
		}

		/// <summary>0 when the key is missing or holds no number.</summary>
		public long GetLong(string key)
		{
			var number = GetNumber(key);
			return double.IsNaN(number) ? 0 : (long)number;
		}

		public bool GetBoolean(string key)
		{
			bool flag;
			var value = GetValue(key);
			return value != null && value.TryGetValue(out flag) && flag;
		}

		/// <summary>String.Empty when the key is missing or holds no string.</summary>
		public string GetString(string key)
		{
			string text;
			var value = GetValue(key);
			return value != null && value.TryGetValue(out text) ? text : string.Empty;
		}

		public JSONArray GetArray(string key)
		{
			var value = node[key] as Nodes.JsonArray;
			return value != null ? new JSONArray(value) : null;
		}

		public JsonObject GetObject(string key)
		{
			var value = node[key] as Nodes.JsonObject;
			return value != null ? new JsonObject(value) : null;
		}

		public void Add(string key, long value)
		{
			node[key] = value;
		}

		public void Add(string key, double value)
		{
			node[key] = value;
		}

		public void Add(string key, bool value)
		{
			node[key] = value;
		}

		public void Add(string key, string value)
		{
			node[key] = value;
		}

		public void Add(string key, JsonObject value)
		{
			node[key] = value == null ? null : value.node;
		}

		public void Add(string key, JSONArray value)
		{
			node[key] = value.node;
		}

		public override string ToString()
		{
			return node.ToJsonString(writeOptions);
		}
	}

	public class JSONArray : IEnumerable<JSONValue>
	{
		internal readonly Nodes.JsonArray node;

		public JSONArray() : this(new Nodes.JsonArray())
		{
		}

		internal JSONArray(Nodes.JsonArray node)
		{
			this.node = node;
		}

		public void Add(JsonObject value)
		{
			node.Add(value.node);
		}

		public void Add(string value)
		{
			node.Add(value);
		}

		public void Add(JSONValue value)
		{
			node.Add(value.node);
		}

		public IEnumerator<JSONValue> GetEnumerator()
		{
			foreach (var element in node)
				yield return new JSONValue(element);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class JSONValue
	{
		internal readonly Nodes.JsonNode node;

		public JSONValue(JsonObject value)
		{
			node = value == null ? null : value.node;
		}

		internal JSONValue(Nodes.JsonNode node)
		{
			this.node = node;
		}

		/// <summary>null for JSON null or any value that is not an object.</summary>
		public JsonObject Obj
		{
			get { return node is Nodes.JsonObject ? new JsonObject((Nodes.JsonObject)node) : null; }
		}

		/// <summary>null for any value that is not a string.</summary>
		public string Str
		{
			get
			{
				string text;
				return node is Nodes.JsonValue && ((Nodes.JsonValue)node).TryGetValue(out text) ? text : null;
			}
		}
	}
}
