// Replaces the MiniJSON library the game bundles (class MiniJSON.MiniJSON): JSON text to and from
// Hashtable / ArrayList (as UnityScript.Lang.Array) / string / double / bool / null. Parsing is handed on to System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public class MiniJSON
	{
		private static readonly JsonWriterOptions s_writerOptions = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>
		/// An object gives a Hashtable, an array an ArrayList, a number a double, and strings,
		/// true/false and null themselves; text that is not valid JSON gives null.
		/// </summary>
		public static object jsonDecode(string p_json)
		{
			if (null == p_json)
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(p_json))
				{
					return toValue(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>
		/// Writes dictionaries (keys as strings), lists, strings, numbers, booleans and null as
		/// JSON; a value of any other type cannot be written and gives null.
		/// </summary>
		public static string jsonEncode(object p_json)
		{
			MemoryStream stream = new MemoryStream();
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, s_writerOptions))
			{
				if (!writeValue(writer, p_json))
				{
					return null;
				}
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		private static object toValue(JsonElement p_element)
		{
			switch (p_element.ValueKind)
			{
				case JsonValueKind.Object:
					Hashtable table = new Hashtable();
					foreach (JsonProperty property in p_element.EnumerateObject())
					{
						table[property.Name] = toValue(property.Value);
					}
					return table;
				case JsonValueKind.Array:
					// UnityScript's Array is an ArrayList, so callers may take a list as either.
					ArrayList list = new UnityScript.Lang.Array();
					foreach (JsonElement item in p_element.EnumerateArray())
					{
						list.Add(toValue(item));
					}
					return list;
				case JsonValueKind.String:
					return p_element.GetString();
				case JsonValueKind.Number:
					return p_element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		private static bool writeValue(Utf8JsonWriter p_writer, object p_value)
		{
			if (null == p_value)
			{
				p_writer.WriteNullValue();
			}
			else if (p_value is string || p_value is char)
			{
				p_writer.WriteStringValue(p_value.ToString());
			}
			else if (p_value is bool)
			{
				p_writer.WriteBooleanValue((bool)p_value);
			}
			else if (p_value is IDictionary)
			{
				p_writer.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)p_value)
				{
					p_writer.WritePropertyName(entry.Key.ToString());
					if (!writeValue(p_writer, entry.Value))
					{
						return false;
					}
				}
				p_writer.WriteEndObject();
			}
			else if (p_value is IList)
			{
				p_writer.WriteStartArray();
				foreach (object item in (IList)p_value)
				{
					if (!writeValue(p_writer, item))
					{
						return false;
					}
				}
				p_writer.WriteEndArray();
			}
			else if (p_value is float)
			{
				p_writer.WriteNumberValue((float)p_value);
			}
			else if (p_value is double)
			{
				p_writer.WriteNumberValue((double)p_value);
			}
			else if (p_value is decimal)
			{
				p_writer.WriteNumberValue((decimal)p_value);
			}
			else if (p_value is sbyte || p_value is byte || p_value is short || p_value is ushort || p_value is int || p_value is uint || p_value is long)
			{
				p_writer.WriteNumberValue(Convert.ToInt64(p_value, CultureInfo.InvariantCulture));
			}
			else if (p_value is ulong)
			{
				p_writer.WriteNumberValue((ulong)p_value);
			}
			else
			{
				return false;
			}
			return true;
		}
	}
}
