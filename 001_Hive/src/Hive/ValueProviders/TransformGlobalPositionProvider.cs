/*
 * Reads and writes a Transform's world-space position, with the Transform found from the given
 * object through ComponentHelper. Only Instantiate returns null when none is found. A provider
 * built by the constructor without a Transform reads Vector3.zero and drops writes.
 */
using System;
using Hive.Helpers;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Hive.ValueProviders {
    /// <summary>
    /// Provider of Transform global position
    /// </summary>
    public class TransformGlobalPositionProvider : AbstractValueProvider<Vector3> {
        private Transform _transform;

        protected TransformGlobalPositionProvider() {
            
        }

        public TransformGlobalPositionProvider(object obj) {
            _transform = ComponentHelper.GetComponent<Transform>(obj);
        }

        #region IValueProvider<Vector3>

        public override Vector3 Value {
            get {
                // This is the world position rather than localPosition, so the parents' transforms
                // are included.
                return (null != _transform) ? _transform.position : Vector3.zero;
            }
            set {
                if (null != _transform) {
                    _transform.position = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Allows to instiate provider without exceptions, but may return null.
        /// </summary>
        public static TransformGlobalPositionProvider Instantiate(object obj) {
            var transform = ComponentHelper.GetComponent<Transform>(obj);
            return (null != transform)
                ? new TransformGlobalPositionProvider {
                    _transform = transform
                }
                : null;
        }
    }
}
