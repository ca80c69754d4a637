/*
 * Text JSON form of the Hive serializer. The stream methods run the settings-built Newtonsoft
 * serializer over a StreamWriter and a StreamReader, and Serialize(object) writes to a
 * StringWriter. Deserialize(string) goes through JsonConvert with the stored settings.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Bson;
using Hive.Serializers;
using Hive;

namespace Hive.Serializers {
    public class NewtonsoftJsonSerializer : NewtonsoftJsonSerializerBase, IStreamSerializer, IStringSerializer, ISerializer {

        #region Constructor

        public NewtonsoftJsonSerializer() {
        }

        public NewtonsoftJsonSerializer(JsonSerializerSettings settings)
            : base(settings) {
        }

        #endregion

        #region Serialization

        public void Serialize(Stream stream, object value) {
            var s = CreateDefaultSerializer();
            // Disposing the StreamWriter closes the caller's stream after writing.
            using(var sw = new StreamWriter(stream)) {
                using(var jw = new JsonTextWriter(sw)) {
                    s.Serialize(jw, value);
                }
            }
        }

        public object Deserialize(Stream stream, Type type) {
            var s = CreateDefaultSerializer();
            // The caller's stream is likewise closed once reading ends.
            using(var sr = new StreamReader(stream)) {
                using(var jr = new JsonTextReader(sr)) {
                    return s.Deserialize(jr, type);
                }
            }
        }

        public string Serialize(object value) {
            using(var sw = new StringWriter()) {
                CreateDefaultSerializer().Serialize(sw, value);
                return sw.ToString();
            }
        }

        public object Deserialize(string value, Type type) {
            // This path does not call CreateDefaultSerializer. The color converter is included
            // only if the stored settings already hold it, which is the case once that method has
            // added it to those same settings.
            return JsonConvert.DeserializeObject(value, type, this.SerializerSettings);
        }

        #endregion
    }
}
