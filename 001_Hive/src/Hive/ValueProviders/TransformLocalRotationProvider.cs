/*
 * Reads and writes a Transform's rotation relative to its parent, with the Transform found from
 * the given object. Without one, reads give the identity rotation and writes do nothing, and
 * Instantiate returns null rather than build such a provider.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class TransformLocalRotationProvider : AbstractValueProvider<Quaternion> {
        private Transform _transform;

        protected TransformLocalRotationProvider() {
            
        }

        public TransformLocalRotationProvider(object obj) {
            _transform = ComponentHelper.GetComponent<Transform>(obj);
        }

        #region IValueProvider<Quaternion>

        public override Quaternion Value {
            // The fallback Quaternion.Euler(Vector3.zero) equals Quaternion.identity, so a missing
            // Transform reads as no rotation.
            get { return null != _transform ? _transform.localRotation : Quaternion.Euler(Vector3.zero); }
            set {
                if (null != _transform) {
                    _transform.localRotation = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Allows to instiate provider without exceptions, but may return null.
        /// </summary>
        public static TransformLocalRotationProvider Instantiate(object obj) {
            var transform = ComponentHelper.GetComponent<Transform>(obj);
            return (null != transform)
                ? new TransformLocalRotationProvider {
                    _transform = transform
                }
                : null;
        }
    }
}
