/*
 * Wraps a single string so JSON carries it as a bare value instead of an object; the attribute
 * ties the converter to the type wherever it appears.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DorvoRix.Models.Policy
{
    [JsonConverter(typeof(StringDescriptionConverter))]
    public class StringDescription
    {
        public string Value { get; set; }
    }

    public class StringDescriptionConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(StringDescription);
        }
        /// <summary>
        /// A JSON null yields a null wrapper. Any other token is loaded and cast to string, which
        /// turns numbers or booleans into text and throws for objects or arrays.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            JToken token = JToken.Load(reader);
            var description = new StringDescription();
            description.Value = (string)token;

            return description;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var description = (StringDescription)value;
            writer.WriteValue(description.Value);
        }
    }
}
