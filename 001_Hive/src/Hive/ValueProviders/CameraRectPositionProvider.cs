/*
 * Reads and writes the x and y of a camera's viewport rect and keeps its size; with no camera,
 * reads give zero and writes are dropped.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class CameraRectPositionProvider : AbstractValueProvider<Vector2> {
        private readonly Camera _camera;

        public CameraRectPositionProvider(object obj) {
            _camera = ComponentHelper.GetComponent<Camera>(obj);
        }

        #region IValueProvider<Vector2>

        public override Vector2 Value {
            get {
                return (null != _camera) ? _camera.rect.position : Vector2.zero;
            }
            set {
                if (null != _camera) {
                    // camera.rect returns a struct copy, so a whole new Rect is built from the new
                    // position and the current width and height.
                    _camera.rect = new Rect(value.x, value.y, _camera.rect.width, _camera.rect.height);
                }
            }
        }

        #endregion
    }
}
