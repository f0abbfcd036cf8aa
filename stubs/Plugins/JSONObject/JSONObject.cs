// Stand-in for the JSONObject library: a parsed JSON value (parsing by System.Text.Json, trailing commas
// allowed), its fields by name, and its JSON text.
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
	static readonly JsonDocumentOptions parse = new JsonDocumentOptions { AllowTrailingCommas = true };
	static readonly JsonSerializerOptions write = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	readonly JsonElement value;

	public JSONObject(string text)
	{
		using (JsonDocument doc = JsonDocument.Parse(text, parse)) value = doc.RootElement.Clone();
	}

	JSONObject(JsonElement value) { this.value = value; }

	/// <summary>The field's value, or null when this is not an object or has no such field.</summary>
	public JSONObject GetField(string name)
	{
		JsonElement field;
		return value.ValueKind == JsonValueKind.Object && value.TryGetProperty(name, out field) ? new JSONObject(field) : null;
	}

	/// <summary>The JSON text of this value (a string comes back in quotes).</summary>
	public override string ToString() { return JsonSerializer.Serialize(value, write); }
}
