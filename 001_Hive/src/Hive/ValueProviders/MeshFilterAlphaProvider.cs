/*
 * Reads and writes the alpha of one entry in the vertex color array of the mesh on a MeshFilter
 * found from the object. Instantiate returns null unless the filter exists and colorIndex is a
 * valid index into the current color array.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class MeshFilterAlphaProvider : AbstractValueProvider<float> {
        private MeshFilter _meshFilter;
        public int _colorIndex;

        protected MeshFilterAlphaProvider() {
            _meshFilter = null;
            _colorIndex = 0;
        }

        /// <summary>
        /// This constructor checks neither the filter nor the index; colorIndex must fall inside
        /// mesh.colors for Value to work.
        /// </summary>
        public MeshFilterAlphaProvider(object obj, int colorIndex) {
            _meshFilter = ComponentHelper.GetComponent<MeshFilter>(obj);
            _colorIndex = colorIndex;
        }

        #region IValueProvider<float>

        public override float Value {
            // mesh.colors returns a copy of the array, so every read allocates one, and the setter
            // edits its copy and assigns it back to update the mesh.
            get { return _meshFilter.mesh.colors[_colorIndex].a; }
            set {
                var colors = _meshFilter.mesh.colors;
                colors[_colorIndex].a = value;
                _meshFilter.mesh.colors = colors;
            }
        }

        #endregion

        /// <summary>
        /// Allows to instiate provider without exceptions, but may return null.
        /// </summary>
        public static MeshFilterAlphaProvider Instantiate(object obj, int colorIndex = 0) {
            var meshFilter = ComponentHelper.GetComponent<MeshFilter>(obj);

            return (null != meshFilter && meshFilter.mesh.colors.IsValidIndex(colorIndex))
                ? new MeshFilterAlphaProvider {
                        _meshFilter = meshFilter,
                        _colorIndex = colorIndex
                    }
                    : null;
            
        }
    }
}
