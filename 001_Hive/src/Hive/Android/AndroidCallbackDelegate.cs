/*
 * Void callback signatures that take zero to five generic arguments, passed in order as val1 to
 * val5. Choose the arity that matches the number of values the callback delivers.
 */
namespace Hive.Android
{
    public delegate void AndroidCallbackDelegate();
    public delegate void AndroidCallbackDelegate<T1>(T1 val1);
    public delegate void AndroidCallbackDelegate<T1, T2>(T1 val1, T2 val2);
    public delegate void AndroidCallbackDelegate<T1, T2, T3>(T1 val1, T2 val2, T3 val3);
    public delegate void AndroidCallbackDelegate<T1, T2, T3, T4>(T1 val1, T2 val2, T3 val3, T4 val4);
    public delegate void AndroidCallbackDelegate<T1, T2, T3, T4, T5>(T1 val1, T2 val2, T3 val3, T4 val4, T5 val5);
}
