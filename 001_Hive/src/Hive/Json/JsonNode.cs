/*
 * A node of a parsed JSON document, read with optional typed getters that fall back to a default.
 */
using Newtonsoft.Json.Linq;

namespace Hive.Json
{
    public class JsonNode
    {
        private readonly JToken _token;

        private JsonNode(JToken token)
        {
            _token = token;
        }

        public static JsonNode ParseJsonString(string json)
        {
            return new JsonNode(JToken.Parse(json));
        }

        public int OptInt32(string key, int defaultValue)
        {
            var value = _token is JObject ? _token[key] : null;
            int result;

            return value != null && int.TryParse(value.ToString(), out result) ? result : defaultValue;
        }
    }
}
