/*
 * Reads and writes the size of a camera's viewport rect and keeps its position, with a static
 * Instantiate that yields null when no camera is found.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class CameraRectSizeProvider : AbstractValueProvider<Vector2> {
        private Camera _camera;

        /// <summary>
        /// Used only by Instantiate, which sets _camera through an object initializer.
        /// </summary>
        private CameraRectSizeProvider() {

        }

        public CameraRectSizeProvider(object obj) {
            _camera = ComponentHelper.GetComponent<Camera>(obj);
        }

        #region IValueProvider<Vector2>

        public override Vector2 Value {
        get {
                return (null != _camera) ? _camera.rect.size : Vector2.zero;
            }
            set {
                if (null != _camera) {
                    // camera.rect returns a struct copy, so the edited copy has to be assigned
                    // back.
                    var rect = _camera.rect;
                    rect.size = value;
                    _camera.rect = rect;
                }
            }
        }

        /// <summary>
        /// Allows to instiate provider without exceptions, but may return null.
        /// </summary>
        public static CameraRectSizeProvider Instantiate(object obj, string colorFieldName = null)
        {
            // A Camera is used directly; any other object goes through ComponentHelper, and
            // colorFieldName plays no part.
            var camera = obj as Camera ?? ComponentHelper.GetComponent<Camera>(obj);

            return (null != camera)
                ? new CameraRectSizeProvider
                {
                    _camera = camera
                }
                : null;
        }
        #endregion
    }
}
