/*
 * Newtonsoft.Json converter that writes a UnityEngine.Color as an object with float fields r, g, b
 * and a, and reads the same shape back. For example, r 1, g 0.5, b 0, a 1 becomes Color(1, 0.5, 0,
 * 1).
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Hive.Serializers.JsonConverters {
	/// <summary>
	/// UnityEngine.Color JSON converter
	/// </summary>
	public class UnityColorConverter : JsonConverter {

		public UnityColorConverter() {
		}

		#region implemented abstract members of JsonConverter

		/// <summary>
		/// Only the exact Color type matches; a nullable Color is not claimed.
		/// </summary>
		public override bool CanConvert (Type objectType) {
			return objectType == typeof(Color);
		}

		public override object ReadJson (JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
			// The key lookups are case-sensitive, so only the lowercase names that WriteJson
			// produces are read.
			JObject main = JObject.Load(reader);
			return new Color(
				(float)main.GetValue("r"),
				(float)main.GetValue("g"),
				(float)main.GetValue("b"),
				(float)main.GetValue("a"));
		}

		public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer) {
			Color color = (Color)value;

			JObject main = new JObject();
			main.Add("r", new JValue(color.r));
			main.Add("g", new JValue(color.g));
			main.Add("b", new JValue(color.b));
			main.Add("a", new JValue(color.a));
			main.WriteTo(writer);
		}

		#endregion
	}
}
