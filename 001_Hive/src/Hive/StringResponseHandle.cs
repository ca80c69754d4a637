/*
 * Internal callback signature that takes an integer reqestId and a string message.
 */
namespace Hive {
    internal delegate void StringResponseHandler (int reqestId, string message);
} // namespace Hive
