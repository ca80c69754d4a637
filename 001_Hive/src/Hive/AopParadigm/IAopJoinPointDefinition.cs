/*
 * Pairs a join point id with a handler that takes the join point and an object[] of arguments.
 */
using System;

namespace Hive.AopParadigm
{
    public interface IAopJoinPointDefinition
    {
        string JoinPointId { get; }
        Action<IAopJoinPoint, object[]> JoinPointHandler { get; }
    }
} // namespace Hive.AopParadigm
