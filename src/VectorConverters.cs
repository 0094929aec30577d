/*
 * Json.NET converters that write Unity vectors as JSON objects keyed by component name. They only
 * write: CanRead is false, so deserialization ignores them and uses default handling. Each
 * converter applies only to its exact vector type.
 */
using Newtonsoft.Json;
using UnityEngine;

public class Vector2Converter : JsonConverter
{
    /// <summary>
    /// Vector2(1, 2) is written as {"x":1,"y":2}.
    /// </summary>
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        var v = (Vector2)value;
        writer.WriteStartObject();
        writer.WritePropertyName("x");
        writer.WriteValue(v.x);
        writer.WritePropertyName("y");
        writer.WriteValue(v.y);
        writer.WriteEndObject();
    }

    public override bool CanConvert(System.Type objectType)
    {
        return objectType == typeof (Vector2);
    }

    public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
    {
        // Never reached, because CanRead returns false.
        throw new System.NotImplementedException("Unnecessary because CanRead is false. The type will skip the converter.");
    }

    public override bool CanRead
    {
        get { return false; }
    }
}

public class Vector3Converter : JsonConverter
{
    /// <summary>
    /// Same shape as Vector2 plus "z": Vector3(1, 2, 3) becomes {"x":1,"y":2,"z":3}.
    /// </summary>
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        var v = (Vector3)value;
        writer.WriteStartObject();
        writer.WritePropertyName("x");
        writer.WriteValue(v.x);
        writer.WritePropertyName("y");
        writer.WriteValue(v.y);
        writer.WritePropertyName("z");
        writer.WriteValue(v.z);
        writer.WriteEndObject();
    }

    public override bool CanConvert(System.Type objectType)
    {
        return objectType == typeof(Vector3);
    }

    public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
    {
        throw new System.NotImplementedException("Unnecessary because CanRead is false. The type will skip the converter.");
    }

    public override bool CanRead
    {
        get { return false; }
    }
}

public class Vector4Converter : JsonConverter
{
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        var v = (Vector4)value;
        writer.WriteStartObject();
        // W is written first: Vector4(1, 2, 3, 4) becomes {"w":4,"x":1,"y":2,"z":3}.
        writer.WritePropertyName("w");
        writer.WriteValue(v.w);
        writer.WritePropertyName("x");
        writer.WriteValue(v.x);
        writer.WritePropertyName("y");
        writer.WriteValue(v.y);
        writer.WritePropertyName("z");
        writer.WriteValue(v.z);
        writer.WriteEndObject();
    }

    public override bool CanConvert(System.Type objectType)
    {
        return objectType == typeof (Vector4);
    }

    public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
    {
        throw new System.NotImplementedException("Unnecessary because CanRead is false. The type will skip the converter.");
    }

    public override bool CanRead
    {
        get { return false; }
    }
}
