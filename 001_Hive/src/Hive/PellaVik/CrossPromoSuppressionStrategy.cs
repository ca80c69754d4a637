/*
 * Strategies that decide whether cross-promo is suppressed around app pause and resume. A caller
 * runs OnPause, OnBeforeResume and OnAfterResume at those moments and reads Suppressed. Each
 * strategy copies its public settings at those hooks, so setting changes take effect only at the
 * next hook.
 */
using UnityEngine;

namespace Hive.PellaVik
{
    public abstract class CrossPromoSuppressionStrategy
    {
        protected internal abstract void OnPause();

        protected internal abstract void OnBeforeResume();

        protected internal abstract void OnAfterResume();

        protected internal abstract bool Suppressed { get; }
    }

    // supress cross-promo until it is not configured manually
    public class ManualCrossPromoSuppressionStrategy : CrossPromoSuppressionStrategy
    {
        /// <summary>
        /// This copy starts false, so Suppressed is false until the first OnPause or OnAfterResume,
        /// even though SuppressManually defaults to true.
        /// </summary>
        private bool _suppressManually;

        public ManualCrossPromoSuppressionStrategy(bool suppressManually = true)
        {
            SuppressManually = suppressManually;
        }

        public bool SuppressManually { get; set; }

        protected internal override void OnPause()
        {
            _suppressManually = SuppressManually;
        }

        protected internal override void OnBeforeResume()
        {
        }

        protected internal override void OnAfterResume()
        {
            _suppressManually = SuppressManually;
        }

        protected internal override bool Suppressed
        {
            get { return _suppressManually; }
        }
    }

    // supress cross-promo until the application resumes
    public class AutoResetCrossPromoSuppressionStrategy : CrossPromoSuppressionStrategy
    {
        private bool _inProgress;
        private bool _suppressUntilAppResume;
        private float _suppressUntilTime;

        public AutoResetCrossPromoSuppressionStrategy()
        {
            SuppressUntilAppResume = true;
            SuppressForSeconds = 0;
        }

        public bool SuppressUntilAppResume { get; set; }

        public float SuppressForSeconds { get; set; }

        /// <summary>
        /// A pause records state once; the resume after it clears _inProgress for the next pause.
        /// Example: with SuppressForSeconds 5, a pause at 100 s gives a deadline of 105 s.
        /// </summary>
        protected internal override void OnPause()
        {
            if (_inProgress)
                return;

            _inProgress = true;
            _suppressUntilAppResume = SuppressUntilAppResume;
            _suppressUntilTime = Time.realtimeSinceStartup + SuppressForSeconds;
        }

        protected internal override void OnBeforeResume()
        {
        }

        protected internal override void OnAfterResume()
        {
            if (!_inProgress)
                return;

            // Clears only the until-resume part. A deadline still ahead keeps Suppressed true: a
            // resume at 102 s with a deadline of 105 s stays suppressed until 105 s.
            _inProgress = false;
            _suppressUntilAppResume = false;
        }

        protected internal override bool Suppressed
        {
            get { return _suppressUntilAppResume || _suppressUntilTime >= Time.realtimeSinceStartup; }
        }
    }
}
