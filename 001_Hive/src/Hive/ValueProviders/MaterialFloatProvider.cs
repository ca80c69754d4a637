/*
 * Reads and writes a named float property on a material, given either directly or through a
 * Renderer found on the object.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class MaterialFloatProvider : AbstractValueProvider<float> {
        private readonly Material _material;
        private readonly string _fieldName;

        public MaterialFloatProvider(object obj, string feldName) {
            // A non-Material object must yield a Renderer here, because its material is read
            // without a null check.
            _material = ((obj as Material) ?? ComponentHelper.GetComponent<Renderer>(obj).material);
            _fieldName = feldName;
        }

        #region IValueProvider<float>

        public override float Value {
            get { return _material.GetFloat(_fieldName); }
            set { _material.SetFloat(_fieldName, value); }
        }

        #endregion
    }
}
