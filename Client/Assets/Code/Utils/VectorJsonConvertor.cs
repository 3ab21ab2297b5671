/*
 * Serializes Unity Vector2 and Vector3 values as JSON objects with the property names X, Y and,
 * for Vector3, Z. Reading JSON back is not supported and throws. The static WriteVector overloads
 * are public so that VectorArrayJsonConvertor can write each array element in the same shape.
 */
using Newtonsoft.Json;
using System.Linq;
using UnityEngine;
namespace Assets.Code.Utils
{
    public class VectorJsonConvertor : JsonConverter
    {
        /// <summary>
        /// CanConvert compares types by equality, so only these two exact types are claimed; a
        /// nullable Vector2? or a Vector4 is not.
        /// </summary>
        static System.Type[] _types = new System.Type[] { typeof(Vector2), typeof(Vector3) };
        public VectorJsonConvertor() { }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Any value that is not a Vector3 is cast to Vector2, so any other type would throw
            // InvalidCastException here.
            if (value is Vector3)
            {
                Vector3 v = (Vector3)value;
                WriteVector(writer, ref v);
            }
            else
            {
                Vector2 v = (Vector2)value;
                WriteVector(writer, ref v);
            }
        }
        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Deserialization throws, so this converter only works for writing.
            throw new System.NotSupportedException();
        }
        public override bool CanConvert(System.Type objectType)
        {
            return _types.Any(x => x == objectType);
        }
        /// <summary>
        /// Passing by ref avoids copying the struct. For example, Vector3(1, 2, 3) is written as
        /// {"X":1,"Y":2,"Z":3}.
        /// </summary>
        public static void WriteVector(JsonWriter writer, ref Vector3 v)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("X");
            writer.WriteValue(v.x);
            writer.WritePropertyName("Y");
            writer.WriteValue(v.y);
            writer.WritePropertyName("Z");
            writer.WriteValue(v.z);
            writer.WriteEndObject();
        }
        public static void WriteVector(JsonWriter writer, ref Vector2 v)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("X");
            writer.WriteValue(v.x);
            writer.WritePropertyName("Y");
            writer.WriteValue(v.y);
            writer.WriteEndObject();
        }
    }
}
