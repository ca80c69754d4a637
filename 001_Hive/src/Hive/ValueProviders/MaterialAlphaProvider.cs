/*
 * Reads and writes only the alpha of a named color property on a material, which is either the
 * given Material or the material of a Renderer found on the object. The public constructors store
 * whatever GetMaterial returns, even null, so Value needs a material to have been found.
 * Instantiate checks this, returns null without one, and uses DefaultColorFieldName when no name
 * is given.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class MaterialAlphaProvider : AbstractValueProvider<float> {
        private Material _material;
        private string _colorFieldName;

        public const string DefaultColorFieldName = "_Color";
        protected MaterialAlphaProvider() {
            _material = null;
            _colorFieldName = null;
        }

        public MaterialAlphaProvider(object obj) : this(obj, DefaultColorFieldName) {
        }

        public MaterialAlphaProvider(object obj, string colorFieldName) {
            _material = GetMaterial(obj);
            _colorFieldName = colorFieldName;
        }

        #region IValueProvider<float>

        public override float Value {
            // The getter and setter both read the full color; the setter changes only a and writes
            // the color back, so r, g and b are kept.
            get { return _material.GetColor(_colorFieldName).a; }
            set {
                var color = _material.GetColor(_colorFieldName);
                color.a = value;
                _material.SetColor(_colorFieldName, color);
            }
        }

        #endregion

        /// <summary>
        /// Allows to instiate provider without exceptions, but may return null.
        /// </summary>
        public static MaterialAlphaProvider Instantiate(object obj, string colorFieldName = null) {
            var material = GetMaterial(obj);
            return (null != material)
                ? new MaterialAlphaProvider {
                    _material = material,
                    _colorFieldName = colorFieldName ?? DefaultColorFieldName
                }
                : null;
        }

        #region helper

        public static Material GetMaterial(object obj) {
            // base material OR from renderer
            var material = obj as Material;
            if (null != material) {
                return material;
            }

            var renderer = ComponentHelper.GetComponent<Renderer>(obj);
            if (null != renderer) {
                // renderer.material gives that renderer its own material instance, so edits do not
                // reach the shared material asset.
                return renderer.material;
            }

            return null;
        }

        #endregion
    }
}
