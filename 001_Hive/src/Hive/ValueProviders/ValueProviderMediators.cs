using System.Collections.Generic;
using Hive.Helpers;
using UnityEngine;
using Color = UnityEngine.Color;

namespace Hive.ValueProviders {
    /// <summary>
    /// This class finds mesh (and color by index) or sprite or material or renderer in given object and creates relative value provider.
    /// Priorty is following: mesh, material, sprite, renderer(and it's material). If renderer has some materials - first will be saved.
    /// </summary>
    public class Color_Main_ProviderMediator : SimpleValueProviderMediator {
        public Color_Main_ProviderMediator() {
            _valueProviderSequence = new List<System.Func<object, IValueObjProvider>> {
                // all variants are according to main color
                obj => MeshFilterColorProvider.Instantiate(obj, 0), // first color from MeshFilter
                obj => MaterialColorProvider.Instantiate(obj), // default color from Material
                SpriteRendererColorProvider.Instantiate // color from SpriteRenderer
            };
        }
    }

    /// <summary>
    /// This class finds mesh (and color by index) or sprite or material or renderer in given object and creates relative value provider.
    /// Priorty is following: mesh, material, sprite, renderer(and it's material). If renderer has some materials - first will be saved.
    /// </summary>
    public class Float_MainColorAlpha_ProviderMediator : SimpleValueProviderMediator {
        public Float_MainColorAlpha_ProviderMediator() {
            _valueProviderSequence = new List<System.Func<object, IValueObjProvider>> {
                // all variants are according to main color alpha
                obj => MeshFilterAlphaProvider.Instantiate(obj, 0),
                obj => MaterialAlphaProvider.Instantiate(obj),
                obj => SpriteRendererAlphaProvider.Instantiate(obj)
            };
        }
    }

    /// <summary>
    /// Helper provider mediataor for transform's rotation properties
    /// </summary>
    public class Quaternion_TransformGlobalAngle_ProviderMediator : IValueProviderMediator {
        public IValueObjProvider GetProvider(object obj) {
            return TransformGlobalRotationProvider.Instantiate(obj);
        }
    }

    /// <summary>
    /// Helper provider mediataor for transform's rotation properties
    /// </summary>
    public class Quaternion_TransformLocalAngle_ProviderMediator : IValueProviderMediator {
        public IValueObjProvider GetProvider(object obj) {
            return TransformLocalRotationProvider.Instantiate(obj);
        }
    }

    public class SimpleValueProviderMediator : IValueProviderMediator {

        protected List<System.Func<object, IValueObjProvider>> _valueProviderSequence = new List<System.Func<object, IValueObjProvider>>();

        public SimpleValueProviderMediator(params System.Func<object, IValueObjProvider>[] valueProviderSequence) {
            _valueProviderSequence.AddRange(valueProviderSequence);
        }

        public IValueObjProvider GetProvider(object obj) {
            foreach (var valueProviderCreationFunc in _valueProviderSequence) {
                var provider = valueProviderCreationFunc(obj);
                if (provider != null) {
                    return provider;
                }
            }

            return null;
        }
    }

    public class Vector3_TransformGlobalPosition_ProviderMediator : IValueProviderMediator {
        public IValueObjProvider GetProvider(object obj) {
            return TransformGlobalPositionProvider.Instantiate(obj);
        }
    }

    public class Vector3_TransformGlobalScale_ProviderMediator : IValueProviderMediator {
        public IValueObjProvider GetProvider(object obj) {
            return TransformGlobalScaleProvider.Instantiate(obj);
        }
    }

    public class Vector3_TransformLocalPosition_ProviderMediator : IValueProviderMediator {
        public IValueObjProvider GetProvider(object obj) {
            return TransformLocalPositionProvider.Instantiate(obj);
        }
    }

    public class Vector3_TransformLocalScale_ProviderMediator : IValueProviderMediator {
        public IValueObjProvider GetProvider(object obj) {
            return TransformLocalScaleProvider.Instantiate(obj);
        }
    }
}
