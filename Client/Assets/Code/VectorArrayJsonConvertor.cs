/*
 * Writes Vector2[] and Vector3[] as JSON arrays of objects. Each element is handed to
 * VectorJsonConvertor.WriteVector, so elements have the same shape as single vectors. The nested
 * namespace puts this class in Assets.Code.Utils, alongside VectorJsonConvertor. Reading throws.
 */
using Assets.Code.Utils;
using System.Linq;

namespace Assets.Code
{
    namespace Utils
    {
        public class VectorArrayJsonConvertor : Newtonsoft.Json.JsonConverter
        {
            /// <summary>
            /// Only these exact array types match, so a List&lt;Vector2&gt; is not handled by this
            /// converter.
            /// </summary>
            static System.Type[] _types = new System.Type[] { typeof(UnityEngine.Vector2[]), typeof(UnityEngine.Vector3[]) };
            public VectorArrayJsonConvertor() { }
            public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
            {
                // Any value that is not a Vector3[] is cast to Vector2[].
                if (value is UnityEngine.Vector3[])
                {
                    var vecList = (UnityEngine.Vector3[])value;
                    writer.WriteStartArray();
                    for (int i = 0; i < vecList.Length; i++)
                    {
                        // The ref passes the array element itself without copying it. For example,
                        // new[] { new Vector2(1, 2) } becomes [{"X":1,"Y":2}], and an empty array
                        // becomes [].
                        VectorJsonConvertor.WriteVector(writer, ref vecList[i]);
                    }
                    writer.WriteEndArray();
                }
                else
                {
                    var vecList = (UnityEngine.Vector2[])value;
                    writer.WriteStartArray();
                    for (int i = 0; i < vecList.Length; i++)
                    {
                        VectorJsonConvertor.WriteVector(writer, ref vecList[i]);
                    }
                    writer.WriteEndArray();
                }
            }
            public override object ReadJson(Newtonsoft.Json.JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
            {
                throw new System.NotSupportedException();
            }
            public override bool CanConvert(System.Type objectType)
            {
                return _types.Any(x => x == objectType);
            }
        }
    }
}
