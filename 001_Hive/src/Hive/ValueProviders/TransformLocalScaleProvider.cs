/*
 * Reads and writes a Transform's local scale as is, with no conversion, unlike the global scale
 * provider. Without a Transform, reads give Vector3.zero, writes are dropped and Instantiate
 * returns null.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class TransformLocalScaleProvider : AbstractValueProvider<Vector3> {
        private Transform _transform;

        protected TransformLocalScaleProvider() {
        }

        public TransformLocalScaleProvider(object obj) {
            _transform = ComponentHelper.GetComponent<Transform>(obj);
        }

        #region IValueProvider<Vector3>

        public override Vector3 Value {
            // A missing Transform reads as Vector3.zero, not as Vector3.one.
            get { return (null != _transform) ? _transform.localScale : Vector3.zero; }
            set {
                if (null != _transform) {
                    _transform.localScale = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Allows to instiate provider without exceptions, but may return null.
        /// </summary>
        public static TransformLocalScaleProvider Instantiate(object obj) {
            var transform = ComponentHelper.GetComponent<Transform>(obj);
            return (null != transform)
                ? new TransformLocalScaleProvider {
                    _transform = transform
                }
                : null;
        }
    }
}
