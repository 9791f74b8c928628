using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// A configured value; its converter writes the value's type beside it, so it loads back as the
/// same type.
/// </summary>
public class JsonWrapper
{
	public object value;

	public JsonWrapper(object value)
	{
		this.value = value;
	}
}

public class JsonWrapperConverter : JsonConverter<JsonWrapper>
{
	public override void WriteJson(JsonWriter writer, JsonWrapper wrapper, JsonSerializer serializer)
	{
		Type type = wrapper.value.GetType();
		writer.WriteStartObject();
		writer.WritePropertyName("type");
		writer.WriteValue(type.FullName + ", " + type.Assembly.GetName().Name);
		writer.WritePropertyName("value");
		serializer.Serialize(writer, wrapper.value);
		writer.WriteEndObject();
	}

	public override JsonWrapper ReadJson(JsonReader reader, Type objectType, JsonWrapper existingValue, bool hasExistingValue, JsonSerializer serializer)
	{
		JObject obj = JObject.Load(reader);
		return new JsonWrapper(obj["value"].ToObject(Type.GetType((string)obj["type"], true), serializer));
	}
}

/// <summary>
/// Writes x, y and z alone.
/// </summary>
public class Vector3Converter : JsonConverter<Vector3>
{
	public override void WriteJson(JsonWriter writer, Vector3 value, JsonSerializer serializer)
	{
		serializer.Serialize(writer, new { value.x, value.y, value.z });
	}

	public override Vector3 ReadJson(JsonReader reader, Type objectType, Vector3 existingValue, bool hasExistingValue, JsonSerializer serializer)
	{
		JObject obj = JObject.Load(reader);
		return new Vector3((float)obj["x"], (float)obj["y"], (float)obj["z"]);
	}
}

/// <summary>
/// Writes x and y alone.
/// </summary>
public class Vector2Converter : JsonConverter<Vector2>
{
	public override void WriteJson(JsonWriter writer, Vector2 value, JsonSerializer serializer)
	{
		serializer.Serialize(writer, new { value.x, value.y });
	}

	public override Vector2 ReadJson(JsonReader reader, Type objectType, Vector2 existingValue, bool hasExistingValue, JsonSerializer serializer)
	{
		JObject obj = JObject.Load(reader);
		return new Vector2((float)obj["x"], (float)obj["y"]);
	}
}
