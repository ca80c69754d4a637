/*
 * Aspect contract made of a string Id and an OnRegister hook.
 */
namespace Hive.AopParadigm
{
    public interface IAopAspect
    {
        string Id { get; }
        void OnRegister();
    }
} // namespace Hive.AopParadigm
