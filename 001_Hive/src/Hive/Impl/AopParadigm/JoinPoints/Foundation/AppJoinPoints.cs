/*
 * Definitions and advices of the app lifecycle and seance join points: each advice reaches the
 * aspects that listen to its join point.
 */
using Hive.AopParadigm;

namespace Hive.Impl.AopParadigm.JoinPoints.Foundation
{
	/// <summary>
	/// Each definition's invokeListener turns a processed advice into a call on one listener; these
	/// lifecycle join points carry no payload, so args is never read.
	/// </summary>
	public class OnAppLaunchJPD : JoinPointDefinition<IOnAppLaunchJP>
	{
		protected override void invokeListener(IOnAppLaunchJP listener, object[] args)
		{
			listener.OnAppLaunch();
		}
	}

	public static class OnAppLaunchJPA
	{
		/// <summary>
		/// The receiver only hangs the advice on the foundation advices scope for call-site syntax
		/// and is not used; the advice passes no arguments, matching a definition that reads none.
		/// </summary>
		public static void OnAppLaunch(this JoinPointsFoundationAdvicesScope aopAdvice)
		{
			AOP.ProcessAdvice<IOnAppLaunchJP>();
		}
	}

	/// <summary>
	/// Pairs with OnAppPauseJPA below through the shared type argument IOnAppPauseJP.
	/// </summary>
	public class OnAppPauseJPD : JoinPointDefinition<IOnAppPauseJP>
	{
		protected override void invokeListener(IOnAppPauseJP listener, object[] args)
		{
			listener.OnAppPause();
		}
	}

	public static class OnAppPauseJPA
	{
		public static void OnAppPause(this JoinPointsFoundationAdvicesScope aopAdvice)
		{
			AOP.ProcessAdvice<IOnAppPauseJP>();
		}
	}

	/// <summary>
	/// Pairs with OnAppResumeJPA through IOnAppResumeJP, in the same way as the pause pair.
	/// </summary>
	public class OnAppResumeJPD : JoinPointDefinition<IOnAppResumeJP>
	{
		protected override void invokeListener(IOnAppResumeJP listener, object[] args)
		{
			listener.OnAppResume();
		}
	}

	public static class OnAppResumeJPA
	{
		public static void OnAppResume(this JoinPointsFoundationAdvicesScope aopAdvice)
		{
			AOP.ProcessAdvice<IOnAppResumeJP>();
		}
	}

	/// <summary>
	/// Pairs with OnAppQuitJPA through IOnAppQuitJP; no arguments flow in either direction.
	/// </summary>
	public class OnAppQuitJPD : JoinPointDefinition<IOnAppQuitJP>
	{
		protected override void invokeListener(IOnAppQuitJP listener, object[] args)
		{
			listener.OnAppQuit();
		}
	}

	public static class OnAppQuitJPA
	{
		public static void OnAppQuit(this JoinPointsFoundationAdvicesScope aopAdvice)
		{
			AOP.ProcessAdvice<IOnAppQuitJP>();
		}
	}

	/// <summary>
	/// The seance join points that follow repeat the app pattern for start, pause, resume and
	/// complete, each definition tied to its advice by its own interface.
	/// </summary>
	public class OnSeanceStartJPD : JoinPointDefinition<IOnSeanceStartJP>
	{
		protected override void invokeListener(IOnSeanceStartJP listener, object[] args)
		{
			listener.OnSeanceStart();
		}
	}

	public static class OnSeanceStartJPA
	{
		public static void OnSeanceStart(this JoinPointsFoundationAdvicesScope aopAdvice)
		{
			AOP.ProcessAdvice<IOnSeanceStartJP>();
		}
	}

	/// <summary>
	/// Pairs with OnSeancePauseJPA through IOnSeancePauseJP.
	/// </summary>
	public class OnSeancePauseJPD : JoinPointDefinition<IOnSeancePauseJP>
	{
		protected override void invokeListener(IOnSeancePauseJP listener, object[] args)
		{
			listener.OnSeancePause();
		}
	}

	public static class OnSeancePauseJPA
	{
		public static void OnSeancePause(this JoinPointsFoundationAdvicesScope aopAdvice)
		{
			AOP.ProcessAdvice<IOnSeancePauseJP>();
		}
	}

	/// <summary>
	/// Pairs with OnSeanceResumeJPA through IOnSeanceResumeJP.
	/// </summary>
	public class OnSeanceResumeJPD : JoinPointDefinition<IOnSeanceResumeJP>
	{
		protected override void invokeListener(IOnSeanceResumeJP listener, object[] args)
		{
			listener.OnSeanceResume();
		}
	}

	public static class OnSeanceResumeJPA
	{
		public static void OnSeanceResume(this JoinPointsFoundationAdvicesScope aopAdvice)
		{
			AOP.ProcessAdvice<IOnSeanceResumeJP>();
		}
	}

	/// <summary>
	/// Pairs with OnSeanceCompleteJPA through IOnSeanceCompleteJP, the last seance join point here.
	/// </summary>
	public class OnSeanceCompleteJPD : JoinPointDefinition<IOnSeanceCompleteJP>
	{
		protected override void invokeListener(IOnSeanceCompleteJP listener, object[] args)
		{
			listener.OnSeanceComplete();
		}
	}

	public static class OnSeanceCompleteJPA
	{
		/// <summary>
		/// As with every advice in this file, the scope parameter is ignored and no arguments are
		/// passed.
		/// </summary>
		public static void OnSeanceComplete(this JoinPointsFoundationAdvicesScope aopAdvice)
		{
			AOP.ProcessAdvice<IOnSeanceCompleteJP>();
		}
	}
}
