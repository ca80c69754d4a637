/*
 * Turns Unity lifecycle callbacks into app and session events. A host calls RunStage1 to start the
 * platform layer through StartImpl, then RunStage2 to mark the foundation started and request the
 * advertising identifier. RunStage3 then raises Launch and the first resume. After that,
 * OnApplicationPause, OnApplicationQuit and OnDestroy drive the pause, resume and quit sequences,
 * and the _paused and _quit flags stop each transition from firing twice in a row. Every event
 * reaches subscribers first and then its matching join point.
 */
using System;

namespace Hive
{
    public abstract class HiveFoundation : FoundationBase
    {
        /// <summary>
        /// Called by RunStage1. If it throws, NativeStarted stays false and a later RunStage1 call
        /// tries again.
        /// </summary>
        protected abstract void StartImpl();

        protected virtual void ShowApplicationSettingsImpl()
        {

        }

        private bool _started = false;
        public bool Started { get { return _started; } }

        /// <summary>
        /// Starts true so that the first ProcessOnResume, reached from RunStage3, is not skipped.
        /// </summary>
        private bool _paused = true;
        public bool Paused { get { return _paused; } }

        public static void AssertStarted()
        {
            if (!Instance.Started)
            {
                throw new InvalidOperationException("Operation failed due Foundation is not started yet");
            }
        }

        public static void AssertNativeStarted()
        {
            if (!Instance.NativeStarted)
            {
                throw new InvalidOperationException("Operation failed due Foundation native plugin is not started yet");
            }
        }

        public static IHiveHostBuilder CreateHost()
        {
            return new HiveHostBuilder();
        }

        public static HiveFoundation Instance
        {
            get
            {
                return GetFoundationInstance<HiveFoundation_Android>();
            }
        }

        public override string InternalStoragePath
        {
            get
            {
                AssertNativeStarted();

                return base.InternalStoragePath;
            }
        }

        public override string ExternalStoragePath
        {
            get
            {
                AssertNativeStarted();

                return base.ExternalStoragePath;
            }
        }

        public void ShowApplicationSettings()
        {
            AssertNativeStarted();

            ShowApplicationSettingsImpl();
        }

        #region Services

        public string AdvertisingIdentifier { get; private set; }

        /// <summary>
        /// A request is made only when force is set or no identifier is stored yet. The callback
        /// stores only a non-empty id, so a failed request keeps the previous value.
        /// </summary>
        private void UpdateAdvertisingIdentifier(bool force = false)
        {
            if (force || string.IsNullOrEmpty(AdvertisingIdentifier))
            {
                UnityEngine.Application.RequestAdvertisingIdentifierAsync(
                    (string advertisingId, bool trackingEnabled, string errorMsg) =>
                    {
                        if (!string.IsNullOrEmpty(advertisingId))
                        {
                            AdvertisingIdentifier = advertisingId;
                        }
                    });
            }
        }
        #endregion

        public event Action Launch;
        private void OnLaunch()
        {
            if (Launch != null)
            {
                Launch();
            }

            // Subscribers run before the join point, so an exception from a subscriber prevents
            // the join point call.
            global::Hive.Impl.AopParadigm.JoinPoints.Foundation.OnAppLaunchJPA.OnAppLaunch(
                global::Hive.AopParadigm.AOP.AdviceFoundation);
        }

        public event Action EarlyResume;
        private void OnEarlyResume()
        {
            if (EarlyResume != null)
            {
                EarlyResume();
            }
        }

        public event Action Resume;
        private void OnResume()
        {
            if (Resume != null)
            {
                Resume();
            }

            global::Hive.Impl.AopParadigm.JoinPoints.Foundation.OnAppResumeJPA.OnAppResume(
                global::Hive.AopParadigm.AOP.AdviceFoundation);
        }

        public event Action Pause;
        private void OnPause()
        {
            if (Pause != null)
            {
                Pause();
            }

            global::Hive.Impl.AopParadigm.JoinPoints.Foundation.OnAppPauseJPA.OnAppPause(
                global::Hive.AopParadigm.AOP.AdviceFoundation);
        }

        public event Action LatePause;
        private void OnLatePause()
        {
            if (LatePause != null)
            {
                LatePause();
            }
        }

        public event Action Quit;
        /// <summary>
        /// An override that skips the base call raises neither the event nor the join point.
        /// </summary>
        protected virtual void OnQuit()
        {
            if (Quit != null)
            {
                Quit();
            }

            global::Hive.Impl.AopParadigm.JoinPoints.Foundation.OnAppQuitJPA.OnAppQuit(
                global::Hive.AopParadigm.AOP.AdviceFoundation);
        }

        public event Action SeanceStart;
        protected virtual void OnSeanceStart()
        {
            if (SeanceStart != null)
            {
                SeanceStart();
            }

            global::Hive.Impl.AopParadigm.JoinPoints.Foundation.OnSeanceStartJPA.OnSeanceStart(
                global::Hive.AopParadigm.AOP.AdviceFoundation);
        }

        public event Action SeancePause;
        protected virtual void OnSeancePause()
        {
            if (SeancePause != null)
            {
                SeancePause();
            }

            global::Hive.Impl.AopParadigm.JoinPoints.Foundation.OnSeancePauseJPA.OnSeancePause(
                global::Hive.AopParadigm.AOP.AdviceFoundation);
        }

        public event Action SeanceResume;
        protected virtual void OnSeanceResume()
        {
            if (SeanceResume != null)
            {
                SeanceResume();
            }

            global::Hive.Impl.AopParadigm.JoinPoints.Foundation.OnSeanceResumeJPA.OnSeanceResume(
                global::Hive.AopParadigm.AOP.AdviceFoundation);
        }

        public event Action SeanceComplete;
        protected virtual void OnSeanceComplete()
        {
            if (SeanceComplete != null)
            {
                SeanceComplete();
            }

            global::Hive.Impl.AopParadigm.JoinPoints.Foundation.OnSeanceCompleteJPA.OnSeanceComplete(
                global::Hive.AopParadigm.AOP.AdviceFoundation);
        }

        private bool _runNative = false;

        public bool NativeStarted { get { return _runNative; } }

        /// <summary>
        /// Once StartImpl succeeds, further calls return at once. Exceptions are logged and
        /// swallowed, and RunStage2 does not check NativeStarted.
        /// </summary>
        internal void RunStage1()
        {
            if (_runNative) return;

            try
            {
                StartImpl();

                _runNative = true;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        internal void RunStage2()
        {
            if (_started) return;

            UpdateAdvertisingIdentifier(false);

            _started = true;
        }

        /// <summary>
        /// Does nothing before RunStage2. A repeated call raises Launch again, but it skips the
        /// resume while the app is not paused.
        /// </summary>
        internal void RunStage3()
        {
            if (!_started) return;

            ProcessOnLaunch();
        }

        protected virtual void Awake()
        {

        }

        /// <summary>
        /// OnDestroy and OnApplicationQuit can both arrive, and the _quit flag turns the second one
        /// into a no-op.
        /// </summary>
        protected virtual void OnDestroy()
        {
            ProcessOnQuit();
        }

        /// <summary>
        /// Unity passes true on going to the background and false on returning, and repeated values
        /// are absorbed by the _paused checks.
        /// </summary>
        protected virtual void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                ProcessOnPause();
            }
            else
            {
                ProcessOnResume();
            }
        }

        protected virtual void OnApplicationQuit()
        {
            ProcessOnQuit();
        }

        /// <summary>
        /// UTC time of the last ordinary pause, used to choose between a new session and a
        /// continued one. A quit does not set it.
        /// </summary>
        private DateTime? _lastSeancePauseTime = null;

        private void ProcessOnLaunch()
        {
            OnLaunch();

            ProcessOnResume(true);
        }

        private void ProcessOnResume(bool launch = false)
        {
            if (!_paused) return;

            _paused = false;

            OnEarlyResume();
            OnResume();

            // A 7-minute pause is over 5, so a new session starts, while a 3-minute pause resumes
            // the current one. With no recorded pause the span is 0.
            double pauseMinutes = _lastSeancePauseTime != null ? (DateTime.UtcNow - _lastSeancePauseTime.Value).TotalMinutes : 0;

            if (launch || (pauseMinutes > 5))
            {
                OnSeanceStart();
            }
            else
            {
                OnSeanceResume();
            }
        }

        private void ProcessOnPause(bool quit = false)
        {
            // Session events fire before Pause and LatePause, whereas on resume EarlyResume and
            // Resume fire before the session event.
            if (_paused) return;

            _paused = true;

            if (quit)
            {
                // A quit completes the session instead of pausing it, so _lastSeancePauseTime
                // keeps its old value.
                OnSeanceComplete();
            }
            else
            {
                OnSeancePause();

                _lastSeancePauseTime = DateTime.UtcNow;
            }

            OnPause();

            OnLatePause();
        }

        private bool _quit = false;

        /// <summary>
        /// Quit runs the pause sequence with quit set. If the app is already paused, that sequence
        /// returns early, so SeanceComplete is skipped and only Quit fires.
        /// </summary>
        private void ProcessOnQuit()
        {
            if (_quit) return;

            _quit = true;

            ProcessOnPause(true);

            OnQuit();
        }
    }
}
