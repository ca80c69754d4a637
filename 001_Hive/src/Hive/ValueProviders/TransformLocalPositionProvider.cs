/*
 * Reads and writes a Transform's position relative to its parent, with the Transform found from
 * the given object. Without one, reads give Vector3.zero and writes are ignored, and Instantiate
 * returns null.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class TransformLocalPositionProvider : AbstractValueProvider<Vector3> {
        private Transform _transform;

        protected TransformLocalPositionProvider() {
        }

        public TransformLocalPositionProvider(object obj) {
            _transform = ComponentHelper.GetComponent<Transform>(obj);
        }

        #region IValueProvider<Vector3>

        public override Vector3 Value {
            get { return (null != _transform) ? _transform.localPosition : Vector3.zero; }
            set {
                if (null != _transform) {
                    // localPosition is in the parent's space, so moving the parent moves the
                    // object without changing this value.
                    _transform.localPosition = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Allows to instiate provider without exceptions, but may return null.
        /// </summary>
        public static TransformLocalPositionProvider Instantiate(object obj) {
            var transform = ComponentHelper.GetComponent<Transform>(obj);
            return (null != transform)
                ? new TransformLocalPositionProvider {
                    _transform = transform
                }
                : null;
        }
    }
}
