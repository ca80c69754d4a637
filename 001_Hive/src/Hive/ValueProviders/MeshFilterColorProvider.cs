/*
 * Reads and writes one whole vertex color in the mesh of a MeshFilter found from the object.
 * Instantiate returns null unless the filter exists and colorIndex is valid for the current color
 * array, and it is typed to return IValueObjProvider.
 */
using System;
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class MeshFilterColorProvider : AbstractValueProvider<Color> {
        private MeshFilter _meshFilter;
        public int _colorIndex;

        protected MeshFilterColorProvider() {
            _meshFilter = null;
            _colorIndex = 0;
        }

        public MeshFilterColorProvider(object obj, int colorIndex) {
            _meshFilter = ComponentHelper.GetComponent<MeshFilter>(obj);
            _colorIndex = colorIndex;
        }

        #region IValueProvider<Color>

        public override Color Value {
            get { return _meshFilter.mesh.colors[_colorIndex]; }

            // As mesh.colors are struct, we need to recreate entire array
            set {

                // A new array sized to vertexCount is filled from the current colors, and only
                // colorIndex is replaced. For example, with 4 vertices and index 2, entries 0, 1
                // and 3 are kept. Array.Copy needs mesh.colors to hold at least vertexCount
                // entries.
                var colors = new Color[_meshFilter.mesh.vertexCount];
                Array.Copy(_meshFilter.mesh.colors, colors, colors.Length);
                colors[_colorIndex] = value;
                _meshFilter.mesh.colors = colors;
            }
        }

        #endregion

        /// <summary>
        /// Allows to instiate provider without exceptions, but may return null.
        /// </summary>
        public static IValueObjProvider Instantiate(object obj, int colorIndex = 0) {
            var meshFilter = ComponentHelper.GetComponent<MeshFilter>(obj);

            return (null != meshFilter && meshFilter.mesh.colors.IsValidIndex(colorIndex))
                ? new MeshFilterColorProvider {
                    _meshFilter = meshFilter,
                    _colorIndex = colorIndex
                }
                : null;
        }
    }
}
