/*
 * Join point definition keyed by the join point interface's full name; its handler hands the
 * arguments to a listener of that interface through invokeListener.
 */
using System;

namespace Hive.AopParadigm
{
	public abstract class JoinPointDefinition<TJP> : IAopJoinPointDefinition where TJP : class, IAopJoinPoint
	{
		public string JoinPointId
		{
			get { return typeof(TJP).FullName; }
		}

		public Action<IAopJoinPoint, object[]> JoinPointHandler
		{
			get { return (listener, args) => invokeListener((TJP)listener, args); }
		}

		protected abstract void invokeListener(TJP listener, object[] args);
	}
}
