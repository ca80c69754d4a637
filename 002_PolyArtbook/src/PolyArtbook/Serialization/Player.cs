/*
 * Persisted player profile, kept as a storage-file singleton and serialized with Newtonsoft JSON.
 * It holds audio and haptics settings, rating and sharing counters, tutorial and artwork progress,
 * unlocked bundle names and analytics data. Private fields are written under short JSON names,
 * public fields under their own names, and computed properties are marked JsonIgnore. The audio
 * setters push mute state to SoundManager. ResetToDefault writes the fields directly and does not.
 */
using System;
using System.Collections.Generic;
using Hive.IO.DataProviders;
using Hive.IO.StorageFiles;
using Hive.PellaVik;
using Newtonsoft.Json;
using PolyArtbook;

namespace PolyArtbook.Serialization
{
    public class Player : StorageFileSingleton<Player>
    {
        // Need this constructor
        public Player() { }

        /// <summary>
        /// Renaming these JSON keys would stop older saved files from filling the fields.
        /// </summary>
        [JsonProperty("utc")]
        private DateTime _safeUtcNow;

        [JsonProperty("bgm")]
        private bool _bgmEnabled;

        [JsonProperty("sfx")]
        private bool _sfxEnabled;

        [JsonProperty("ttc")]
        public bool TapticEnabled;

        public int SharedCount = 0;

        public bool GameIsRated;

        public int RateUsCounter;

        public string RateUsAppVersion;

        public bool TutorialIsShown = false;

        public string CurrentArtwork;

        public int FinishedCount = 0;

        public bool EcoMode = false;

        /// <summary>
        /// JsonProperty makes this private list part of the saved data.
        /// </summary>
        [JsonProperty]
        private List<String> _unlockedBundles = new List<string>();

        public LLAnalyticsData VeltanoAnalyticsData = new LLAnalyticsData();

        public bool IsBundleUnlocked(string name)
        {
            // List Contains compares names exactly, case included.
            return _unlockedBundles.Contains(name);
        }

        public void UnlockBundle(String name)
        {
            _unlockedBundles.AddExclusive(name);
        }

        [JsonIgnore]
        public bool PremiumAccount
        {
            // Not stored; derived from the subscription products on each read.
            get { return InAppProducts.SubscriptionActive; }
        }

        public override void ResetToDefault()
        {
            // Only the time, audio and haptics values are reset; counters, progress and unlocked
            // bundles keep their values.
            _safeUtcNow = DateTime.UtcNow;
            _bgmEnabled = true;
            _sfxEnabled = true;
            TapticEnabled = true;
        }

        [JsonIgnore]
        public DateTime SafeUtcNow
        {
            get
            {
                DateTime utcNow = DateTime.UtcNow;

                // The stored time only moves forward. If it holds T and the device reports T minus
                // one hour, T is returned, while a later device time replaces it.
                if (utcNow >= _safeUtcNow)
                {
                    _safeUtcNow = utcNow;
                }

                return _safeUtcNow;
            }
        }

        [JsonIgnore]
        public bool BgmEnabled
        {
            get { return _bgmEnabled; }
            set
            {
                _bgmEnabled = value;
                SoundManager.Instance.MuteMusic = !value;
            }
        }

        [JsonIgnore]
        public bool SfxEnabled
        {
            get { return _sfxEnabled; }
            set
            {
                _sfxEnabled = value;
                SoundManager.Instance.MuteSfx = !value;
            }
        }
    }
}
