using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MideZa.Core.Serialization.Newtonsoft.Json
{
    /// <summary>
    /// JSON with camel-cased property names.
    /// </summary>
    public class JsonSerializer : ISerializer
    {
        public static readonly JsonSerializer Default = new JsonSerializer();

        private readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        public string Serialize<T>(T item) => JsonConvert.SerializeObject(item, _settings);

        public T Deserialize<T>(string text) => JsonConvert.DeserializeObject<T>(text, _settings);
    }
}
