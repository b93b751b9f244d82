// Replacement for the game's renamed Json.NET plug-in (MyNewtonsoft.Json): forwards to the Newtonsoft.Json package.
namespace MyNewtonsoft.Json
{
    public static class JsonConvert
    {
        public static T DeserializeObject<T>(string value) { return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(value); }
        public static string SerializeObject(object value) { return Newtonsoft.Json.JsonConvert.SerializeObject(value); }
    }
}
