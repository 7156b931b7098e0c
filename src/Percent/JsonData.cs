using System.Text.Json;

namespace Percent {
	/// <summary>
	/// A JSON object of a Percent server answer; GetString gives string.Empty for a missing key.
	/// </summary>
	public class JsonData {
		readonly JsonElement element;

		internal JsonData(JsonElement element)
		{
			this.element = element;
		}

		public string GetString(string key)
		{
			JsonElement value;
			if (element.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.String)
			{
				return value.GetString();
			}
			return string.Empty;
		}
	}
}
