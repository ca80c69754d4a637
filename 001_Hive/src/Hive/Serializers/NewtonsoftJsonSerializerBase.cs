/*
 * Settings holder shared by the Newtonsoft serializers. CreateDefaultSerializer builds a
 * JsonSerializer from explicit, stored or fresh settings and makes sure a UnityColorConverter is
 * among their converters.
 */
using Newtonsoft.Json;
using Hive.Serializers.JsonConverters;

namespace Hive.Serializers {
	public abstract class NewtonsoftJsonSerializerBase {

		/// <summary>
		/// Null when the parameterless constructor is used.
		/// </summary>
		public readonly JsonSerializerSettings SerializerSettings;

		#region Constructor

		public NewtonsoftJsonSerializerBase() {
		}

		public NewtonsoftJsonSerializerBase(JsonSerializerSettings settings) {
			this.SerializerSettings = settings;
		}

		#endregion

		/// <summary>
		/// Creates the serializer.
		/// </summary>
		/// <returns>The serializer.</returns>
		protected virtual JsonSerializer CreateDefaultSerializer(JsonSerializerSettings settings = null) {
			var setting = settings ?? this.SerializerSettings;
			if (setting == null) {
				setting = new JsonSerializerSettings();
			}
			bool hasColorConverter = false;
			// The check is by type, so repeated calls add the converter at most once. The
			// converter is added to the settings object itself, not to a copy, so the caller's
			// settings change too.
			foreach (var converter in setting.Converters) {
				if (converter is UnityColorConverter) {
					hasColorConverter = true;
					break;
				}
			}
			if (!hasColorConverter) {
				setting.Converters.Add(new UnityColorConverter());
			}

			return setting != null ? JsonSerializer.CreateDefault(setting) : JsonSerializer.CreateDefault();
		}
	}
}
