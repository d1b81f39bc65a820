// Stand-in for Siccity.GLTFUtility's JSON converters (part of the GLTFUtility stand-in): they read
// the number arrays that glTF and 005's messages carry into Unity's types.
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Siccity.GLTFUtility.Converters
{
    public abstract class FloatArrayConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType) { return objectType == typeof(T); }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            float[] values = serializer.Deserialize<float[]>(reader);
            return Create(values);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, ToArray((T)value));
        }

        protected abstract T Create(float[] values);
        protected abstract float[] ToArray(T value);
    }

    /// <summary>[x, y, z]</summary>
    public class TranslationConverter : FloatArrayConverter<Vector3>
    {
        protected override Vector3 Create(float[] v) { return new Vector3(v[0], v[1], v[2]); }
        protected override float[] ToArray(Vector3 v) { return new[] { v.x, v.y, v.z }; }
    }

    /// <summary>[x, y, z, w]</summary>
    public class QuaternionConverter : FloatArrayConverter<Quaternion>
    {
        protected override Quaternion Create(float[] v) { return new Quaternion(v[0], v[1], v[2], v[3]); }
        protected override float[] ToArray(Quaternion q) { return new[] { q.x, q.y, q.z, q.w }; }
    }

    /// <summary>[r, g, b, a]</summary>
    public class ColorRGBAConverter : FloatArrayConverter<Color>
    {
        protected override Color Create(float[] v) { return new Color(v[0], v[1], v[2], v[3]); }
        protected override float[] ToArray(Color c) { return new[] { c.r, c.g, c.b, c.a }; }
    }
}
