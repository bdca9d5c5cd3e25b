// Stand-in for the PMNiceJson JSON library (not available here): handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;
using Node = System.Text.Json.Nodes.JsonNode;
using System.Text.Json.Nodes;

namespace PMNiceJson
{
	public class JsonNode
	{
		readonly Node node;

		JsonNode(Node node) { this.node = node; }

		public static JsonNode ParseJsonString(string json) { return new JsonNode(Node.Parse(json)); }

		public bool ContainsKey(string key) { return node is JsonObject o && o.ContainsKey(key); }

		public JsonNode this[string key]
		{
			get
			{
				if (node is JsonObject o && o.TryGetPropertyValue(key, out Node value))
					return new JsonNode(value);
				throw new KeyNotFoundException(key);
			}
		}

		public JsonNode this[int index] { get { return new JsonNode(node.AsArray()[index]); } }

		public string ToJsonPrettyPrintString() { return node == null ? "null" : node.ToJsonString(new JsonSerializerOptions { WriteIndented = true }); }

		public static explicit operator int(JsonNode n) { return n.node.GetValue<int>(); }
	}
}
