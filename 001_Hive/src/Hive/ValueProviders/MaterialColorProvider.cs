/*
 * Reads and writes a whole named color property on a material, which is either the given Material
 * or the material of a Renderer found on the object. The constructors store whatever GetMaterial
 * returns, even null, so Value needs a material to have been found. Instantiate returns null when
 * none is found and uses DefaultColorFieldName when no name is given.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class MaterialColorProvider : AbstractValueProvider<Color> {
        private Material _material;
        private string _colorFieldName;

        public const string DefaultColorFieldName = "_Color";
        protected MaterialColorProvider() {
            _material = null;
            _colorFieldName = null;
        }

        public MaterialColorProvider(object obj) : this(obj, DefaultColorFieldName) {
        }

        /// <summary>
        /// colorFieldName is stored as given, so unlike Instantiate a null name here does not fall
        /// back to the default.
        /// </summary>
        public MaterialColorProvider(object obj, string colorFieldName) {
            _material = GetMaterial(obj);
            _colorFieldName = colorFieldName;
        }

        #region IValueProvider<Color>

        public override Color Value {
            get { return _material.GetColor(_colorFieldName); }
            set { _material.SetColor(_colorFieldName, value); }
        }

        #endregion

        /// <summary>
        /// Allows to instiate provider without exceptions, but may return null.
        /// </summary>
        public static MaterialColorProvider Instantiate(object obj, string colorFieldName = null) {
            var material = GetMaterial(obj);
            return (null != material)
                ? new MaterialColorProvider {
                    _material = material,
                    _colorFieldName = colorFieldName ?? DefaultColorFieldName
                }
                : null;
        }

        #region helper

        /// <summary>
        /// Returns the object itself if it is a Material, else the material of a Renderer found
        /// through ComponentHelper, else null.
        /// </summary>
        public static Material GetMaterial(object obj) {
            // base material OR from renderer
            var material = obj as Material;
            if (null != material) {
                return material;
            }

            var renderer = ComponentHelper.GetComponent<Renderer>(obj);
            if (null != renderer) {
                return renderer.material;
            }

            return null;
        }

        #endregion
    }
}
