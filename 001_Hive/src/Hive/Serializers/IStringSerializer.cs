/*
 * Serializer that turns objects into strings and back again, given a target Type.
 */
using System;

namespace Hive.Serializers
{
	public interface IStringSerializer : ISerializer
	{
		string Serialize (object value);

		object Deserialize (string value, Type type);
	}
}
