/*
 * Reads a Transform's world scale through lossyScale and sets it by picking the local scale that
 * yields the requested world scale. Without a Transform, reads give zero, writes are dropped and
 * Instantiate returns null.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class TransformGlobalScaleProvider : AbstractValueProvider<Vector3> {
        private Transform _transform;

        protected TransformGlobalScaleProvider() {
        }

        public TransformGlobalScaleProvider(object obj) {
            _transform = ComponentHelper.GetComponent<Transform>(obj);
        }

        #region IValueProvider<Vector3>

        public override Vector3 Value {
            get { return(null != _transform) ? _transform.lossyScale : Vector3.zero; }

            set {
                if (null != _transform) {
                    // Resetting localScale to one first leaves lossyScale equal to the parents'
                    // scale alone, so dividing the target by it gives the needed local scale. For
                    // example, parent scale (2,2,2) and target (4,1,2) give local scale (2,0.5,1).
                    _transform.localScale = Vector3.one;
                    _transform.localScale = new Vector3(
                        value.x / _transform.lossyScale.x,
                        value.y / _transform.lossyScale.y,
                        value.z / _transform.lossyScale.z
                    );
                }
            }
        }

        #endregion

        /// <summary>
        /// Allows to instiate provider without exceptions, but may return null.
        /// </summary>
        public static TransformGlobalScaleProvider Instantiate(object obj) {
            var transform = ComponentHelper.GetComponent<Transform>(obj);
            return (null != transform)
                ? new TransformGlobalScaleProvider {
                    _transform = transform
                }
                : null;
        }
    }
}
