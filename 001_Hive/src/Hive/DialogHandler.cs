/*
 * Callback that receives the Dialog raising it and a string result.
 */
namespace Hive
{
    public delegate void DialogHandler(Dialog sender, string result);
} // namespace Hive
