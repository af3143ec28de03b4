/*
 * Lets a string property accept any JSON scalar when deserializing, and writes the value back as a
 * JSON string, so a value read as 42 is written as "42".
 */
using System;
using System.Buffers;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace EaInfoportT3.Extensions
{
    /// <summary>
    /// Přijímá na vstupu string, number, true, false i null a převádí je na řetězec:
    /// true se stane "true", 42 se stane "42", null zůstane null.
    /// </summary>
    public sealed class StringFromAnyJsonValueConverter : JsonConverter<string>
    {
        public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Numbers keep their exact source text, so 1.50 reads as "1.50" and 1e3 as "1e3";
            // ValueSequence is used when the token spans buffer segments. Objects, arrays and
            // other tokens throw JsonException.
            return reader.TokenType switch
            {
                JsonTokenType.String => reader.GetString(),
                JsonTokenType.Null => null,
                JsonTokenType.True or JsonTokenType.False => reader.GetBoolean() ? "true" : "false",
                JsonTokenType.Number => reader.HasValueSequence
                    ? System.Text.Encoding.UTF8.GetString(reader.ValueSequence.ToArray())
                    : System.Text.Encoding.UTF8.GetString(reader.ValueSpan),
                _ => throw new JsonException($"Hodnotu typu {reader.TokenType} nelze precist jako string.")
            };
        }

        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
        {
            // A null value is written as JSON null, not as an empty string.
            if (value is null)
            {
                writer.WriteNullValue();
            }
            else
            {
                writer.WriteStringValue(value);
            }
        }
    }
}
