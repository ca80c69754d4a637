/*
 * Lets a component supply its ordinary join point definitions and its locked join point
 * definitions as separate sequences.
 */
using System.Collections.Generic;
using Hive.AopParadigm;

namespace Hive
{
    public interface IAopJoinPointsDeclarator
    {
        IEnumerable<IAopJoinPointDefinition> GetAopJoinPoints();
        IEnumerable<IAopJoinPointDefinition> GetAopLockedJoinPoints();
    }
} // namespace Hive
