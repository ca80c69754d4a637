/*
 * Reads and writes a Transform's world-space rotation, with the Transform found from the given
 * object. Without one, reads give the identity rotation and writes are dropped, and Instantiate
 * returns null rather than build such a provider.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class TransformGlobalRotationProvider : AbstractValueProvider<Quaternion> {
        private Transform _transform;

        protected TransformGlobalRotationProvider() {
        }

        public TransformGlobalRotationProvider(object obj) {
            _transform = ComponentHelper.GetComponent<Transform>(obj);
        }

        #region IValueProvider<Quaternion>

        public override Quaternion Value {
            // Quaternion.Euler(Vector3.zero) equals Quaternion.identity.
            get { return null != _transform ? _transform.rotation : Quaternion.Euler(Vector3.zero); }
            set {
                if (null != _transform) {
                    // Unity derives the local rotation from this world value and the parents'
                    // rotation.
                    _transform.rotation = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Allows to instiate provider without exceptions, but may return null.
        /// </summary>
        public static TransformGlobalRotationProvider Instantiate(object obj) {
            var transform = ComponentHelper.GetComponent<Transform>(obj);
            return (null != transform)
                ? new TransformGlobalRotationProvider {
                    _transform = transform
                }
                : null;
        }
    }
}
