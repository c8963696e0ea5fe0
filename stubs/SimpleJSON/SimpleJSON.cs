// Stand-in for the SimpleJSON library, with only what GameManager calls; parsing is handed on to
// System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		// Text that is not JSON, an empty body included, gives null.
		public static JSONNode Parse(string text)
		{
			try
			{
				return new JSONNode(JsonDocument.Parse(text).RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}
	}

	public class JSONNode
	{
		readonly JsonElement element;

		internal JSONNode(JsonElement element)
		{
			this.element = element;
		}

		// A missing key gives an empty node.
		public JSONNode this[string key]
		{
			get
			{
				JsonElement value;
				return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out value) ? new JSONNode(value) : new JSONNode(default);
			}
		}

		public IEnumerable<JSONNode> AsArray
		{
			get { return element.ValueKind == JsonValueKind.Array ? element.EnumerateArray().Select(e => new JSONNode(e)) : Enumerable.Empty<JSONNode>(); }
		}

		public static implicit operator string(JSONNode node)
		{
			switch (node.element.ValueKind)
			{
				case JsonValueKind.String: return node.element.GetString();
				case JsonValueKind.Undefined:
				case JsonValueKind.Null: return null;
				default: return node.element.GetRawText();
			}
		}
	}
}
