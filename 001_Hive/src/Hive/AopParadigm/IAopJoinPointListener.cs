/*
 * Before and after advice hooks, each given the join point id, the arguments and a deferred flag.
 */
namespace Hive.AopParadigm
{
    public interface IAopJoinPointListener
    {
        void OnBeforeProcessAdvice(string joinPointId, object[] args, bool deferredProcess);
        void OnAfterProcessAdvice(string joinPointId, object[] args, bool deferredProcess);
    }
} // namespace Hive.AopParadigm
