/*
 * BSON form of the Hive serializer. The stream methods run the settings-built Newtonsoft
 * serializer through BsonWriter and BsonReader. The string methods wrap those stream methods in a
 * MemoryStream and carry the binary result as Base64 text.
 */
using Hive.Serializers;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System;
using System.IO;

namespace Hive.Serializers {

    public class NewtonsoftBsonSerializer : NewtonsoftJsonSerializerBase, IStreamSerializer, IStringSerializer, ISerializer {

        public NewtonsoftBsonSerializer() {
        }

        public NewtonsoftBsonSerializer(JsonSerializerSettings settings)
            : base(settings) {
        }

        #region Serialization

        public void Serialize(Stream stream, object value) {
            var s = CreateDefaultSerializer();
            // Disposing the BinaryWriter also closes the caller's stream, so the stream cannot be
            // written to after this call.
            using(var sw = new BinaryWriter(stream)) {
                using(var jw = new BsonWriter(sw)) {
                    s.Serialize(jw, value);
                }
            }
        }

        public object Deserialize(Stream stream, Type type) {
            var s = CreateDefaultSerializer();
            // As with Serialize, the caller's stream is closed once reading ends.
            using(var sr = new BinaryReader(stream)) {
                using(var jr = new BsonReader(sr)) {
                    return s.Deserialize(jr, type);
                }
            }
        }

        public string Serialize(object value) {

            byte[] bytes = null;
            using(var ms = new MemoryStream()) {
                Serialize(ms, value);
                // ToArray still works after Serialize has closed the MemoryStream.
                bytes = ms.ToArray();
            }

            return Convert.ToBase64String(bytes);
        }

        public object Deserialize(string value, Type type) {
            // Throws FormatException when the text is not valid Base64.
            var bytes = Convert.FromBase64String(value);

            using(var ms = new MemoryStream(bytes)) {
                return Deserialize(ms, type);
            }
        }

        #endregion
    }
}
