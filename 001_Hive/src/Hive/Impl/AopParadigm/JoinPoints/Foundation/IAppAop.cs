/*
 * App lifecycle and session join points, one interface per event, each with a single void method.
 * The events are launch, pause, resume and quit, device geo refresh, and seance start, pause,
 * resume and complete.
 */
using Hive.AopParadigm;

namespace Hive.Impl.AopParadigm.JoinPoints.Foundation
{
    public interface IOnAppLaunchJP: IAopJoinPoint
    {
        void OnAppLaunch();
    }

    public interface IOnAppPauseJP: IAopJoinPoint
    {
        void OnAppPause();
    }

    public interface IOnAppQuitJP: IAopJoinPoint
    {
        void OnAppQuit();
    }

    public interface IOnAppResumeJP: IAopJoinPoint
    {
        void OnAppResume();
    }

    public interface IOnDeviceGeoRefreshJP : IAopJoinPoint
    {
        /// <summary>
        /// This is the only join point here that carries data: the geo string plus the changed and
        /// actual flags.
        /// </summary>
        void OnDeviceGeoRefresh(string geo, bool changed, bool actual);
    }

    public interface IOnSeanceCompleteJP: IAopJoinPoint
    {
        void OnSeanceComplete();
    }

    public interface IOnSeancePauseJP: IAopJoinPoint
    {
        void OnSeancePause();
    }

    public interface IOnSeanceResumeJP: IAopJoinPoint
    {
        void OnSeanceResume();
    }
    public interface IOnSeanceStartJP: IAopJoinPoint
    {
        void OnSeanceStart();
    }
} // namespace Hive.Impl.AopParadigm.JoinPoints.Foundation
