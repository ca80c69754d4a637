/*
 * Reads and writes a camera's orthographic size only while it is orthographic; otherwise, or with
 * no camera, reads give 0 and writes are dropped.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class CameraOrthographicSizeProvider : AbstractValueProvider<float> {
        private readonly Camera _camera;

        public CameraOrthographicSizeProvider(object obj) {
            _camera = ComponentHelper.GetComponent<Camera>(obj);
        }

        #region IValueProvider<float>

        public override float Value {
            // The projection mode is checked on every access, not at construction.
            get { return null != _camera && _camera.orthographic ? _camera.orthographicSize : 0.0f; }
            set {
                if (null != _camera && _camera.orthographic) {
                    _camera.orthographicSize = value;
                }
            }
        }

        #endregion
    }
}
