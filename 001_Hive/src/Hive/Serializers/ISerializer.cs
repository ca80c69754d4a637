/*
 * Marker of a serializer; the stream and string serializers extend it.
 */
namespace Hive.Serializers
{
	public interface ISerializer
	{
	}
}
