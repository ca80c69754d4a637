/*
 * Marker of a join point interface; an aspect that implements one listens to that join point.
 */
namespace Hive.AopParadigm
{
    public interface IAopJoinPoint
    {
    }
} // namespace Hive.AopParadigm
