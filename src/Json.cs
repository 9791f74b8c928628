/*
 * Shared Newtonsoft.Json settings: ignore reference loops, indent the output, and use the Vector3,
 * Vector2 and JsonWrapper converters. RuntimeConfigurable passes them both when saving and when
 * loading.
 */
using Newtonsoft.Json;

public class Json
{
    public static JsonSerializerSettings settings = new JsonSerializerSettings()
    {
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        Converters = {
            new Vector3Converter(),
            new Vector2Converter(),
            new JsonWrapperConverter()
        },
        Formatting = Formatting.Indented
    };
}
