/*
 * Handler signatures that take zero to seven value arguments plus an extra TAttachment type
 * parameter. Each handler first receives an AndroidHandlerProxy built from exactly the same type
 * arguments, then the values from val1 onward in order. The proxy's generic type and the
 * delegate's arity must therefore match.
 */
namespace Hive.Android
{
    public delegate void AndroidHandlerDelegate<TAttachment>(AndroidHandlerProxy<TAttachment> proxy);
    public delegate void AndroidHandlerDelegate<T1, TAttachment>(AndroidHandlerProxy<T1, TAttachment> proxy, T1 val1);
    public delegate void AndroidHandlerDelegate<T1, T2, TAttachment>(AndroidHandlerProxy<T1, T2, TAttachment> proxy, T1 val1, T2 val2);
    public delegate void AndroidHandlerDelegate<T1, T2, T3, TAttachment>(AndroidHandlerProxy<T1, T2, T3, TAttachment> proxy, T1 val1, T2 val2, T3 val3);
    public delegate void AndroidHandlerDelegate<T1, T2, T3, T4, TAttachment>(AndroidHandlerProxy<T1, T2, T3, T4, TAttachment> proxy, T1 val1, T2 val2, T3 val3, T4 val4);
    public delegate void AndroidHandlerDelegate<T1, T2, T3, T4, T5, TAttachment>(AndroidHandlerProxy<T1, T2, T3, T4, T5, TAttachment> proxy, T1 val1, T2 val2, T3 val3, T4 val4, T5 val5);
    public delegate void AndroidHandlerDelegate<T1, T2, T3, T4, T5, T6, TAttachment>(AndroidHandlerProxy<T1, T2, T3, T4, T5, T6, TAttachment> proxy, T1 val1, T2 val2, T3 val3, T4 val4, T5 val5, T6 val6);
    /// <summary>
    /// This is the largest arity: seven values, and a proxy that carries all eight type arguments
    /// with TAttachment last.
    /// </summary>
    public delegate void AndroidHandlerDelegate<T1, T2, T3, T4, T5, T6, T7, TAttachment>(AndroidHandlerProxy<T1, T2, T3, T4, T5, T6, T7, TAttachment> proxy, T1 val1, T2 val2, T3 val3, T4 val4, T5 val5, T6 val6, T7 val7);
}
