/*
 * Contract for objects that write themselves to, and read themselves back from, a JsonNode.
 */
using Hive.Json;

public interface IJsonSerializable {

	void Serialize (JsonNode node);
	void Deserialize (JsonNode node);
}
