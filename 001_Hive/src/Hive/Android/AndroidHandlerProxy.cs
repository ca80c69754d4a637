/*
 * The proxy that an AndroidHandlerDelegate receives first, typed by the same arguments as the
 * delegate, with TAttachment last.
 */
namespace Hive.Android
{
    public class AndroidHandlerProxy<TAttachment> { }
    public class AndroidHandlerProxy<T1, TAttachment> { }
    public class AndroidHandlerProxy<T1, T2, TAttachment> { }
    public class AndroidHandlerProxy<T1, T2, T3, TAttachment> { }
    public class AndroidHandlerProxy<T1, T2, T3, T4, TAttachment> { }
    public class AndroidHandlerProxy<T1, T2, T3, T4, T5, TAttachment> { }
    public class AndroidHandlerProxy<T1, T2, T3, T4, T5, T6, TAttachment> { }
    public class AndroidHandlerProxy<T1, T2, T3, T4, T5, T6, T7, TAttachment> { }
}
