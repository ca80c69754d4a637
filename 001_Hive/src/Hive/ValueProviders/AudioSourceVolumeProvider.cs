/*
 * Reads and writes the volume of an AudioSource found from a given object; with no source, reads
 * give 0 and writes are dropped.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    /// <summary>
    /// Provider of AudioSource volume
    /// </summary>
    public class AudioSourceVolumeProvider : AbstractValueProvider<float> {
        private readonly AudioSource _audioSource;

        /// <summary>
        /// The component is looked up once here, so components added to the object later are not
        /// picked up.
        /// </summary>
        public AudioSourceVolumeProvider(object obj) {
            _audioSource = ComponentHelper.GetComponent<AudioSource>(obj);
        }

        #region IValueProvider<float>

        public override float Value {
            get { return null != _audioSource ? _audioSource.volume : 0.0f; }
            set {
                if (null != _audioSource) {
                    _audioSource.volume = value;
                }
            }
        }

        #endregion
    }
}
