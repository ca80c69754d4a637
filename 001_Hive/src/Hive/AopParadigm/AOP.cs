/*
 * Registry of join point definitions and aspects. An advice on a join point reaches every
 * registered aspect that implements its interface, through the join point's definition. A locked
 * definition is not replaced by a later one with the same id.
 */
using System.Collections.Generic;

namespace Hive.AopParadigm
{
	public class JoinPointsFoundationAdvicesScope
	{
	}

	public class JoinPointsAdsAdvicesScope
	{
	}

	public static class AOP
	{
		public static readonly JoinPointsFoundationAdvicesScope AdviceFoundation = new JoinPointsFoundationAdvicesScope();
		public static readonly JoinPointsAdsAdvicesScope AdviceAds = new JoinPointsAdsAdvicesScope();
		public static readonly JoinPointsBillingAdvicesScope AdviceBilling = new JoinPointsBillingAdvicesScope();

		private static readonly Dictionary<string, IAopJoinPointDefinition> _joinPoints = new Dictionary<string, IAopJoinPointDefinition>();
		private static readonly HashSet<string> _lockedJoinPoints = new HashSet<string>();
		private static readonly List<IAopAspect> _aspects = new List<IAopAspect>();

		internal static void Register(IEnumerable<IAopJoinPointDefinition> lockedJoinPoints, IEnumerable<IAopJoinPointDefinition> joinPoints, IEnumerable<IAopAspect> aspects)
		{
			_joinPoints.Clear();
			_lockedJoinPoints.Clear();
			_aspects.Clear();

			foreach (var joinPoint in lockedJoinPoints)
			{
				if (_lockedJoinPoints.Add(joinPoint.JoinPointId))
					_joinPoints[joinPoint.JoinPointId] = joinPoint;
			}

			foreach (var joinPoint in joinPoints)
			{
				if (!_lockedJoinPoints.Contains(joinPoint.JoinPointId))
					_joinPoints[joinPoint.JoinPointId] = joinPoint;
			}

			foreach (var aspect in aspects)
			{
				_aspects.Add(aspect);
				aspect.OnRegister();
			}
		}

		public static void ProcessAdvice<TJP>(params object[] args) where TJP : IAopJoinPoint
		{
			IAopJoinPointDefinition joinPoint;
			if (!_joinPoints.TryGetValue(typeof(TJP).FullName, out joinPoint))
				return;

			foreach (var aspect in _aspects.ToArray())
			{
				if (aspect is TJP)
					joinPoint.JoinPointHandler((IAopJoinPoint)aspect, args);
			}
		}
	}
}
