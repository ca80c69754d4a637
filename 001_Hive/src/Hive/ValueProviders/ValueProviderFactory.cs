/*
 * Turns a value-kind string and a target object into value providers through a mediator registered
 * for that kind. A lazily created singleton fills its table with default mediators, and callers
 * may add mediators or replace them by kind. Targets that already are providers are returned as
 * they are. ICollection targets expand to one provider per item. An unknown kind, or a mediator
 * that finds nothing, yields null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Hive.Helpers;
using Hive.ValueProviders;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Hive.ValueProviders {
    public class ValueProviderFactory {
        /// <summary>
        /// Maps each value kind to its mediator; it is created only in Initialize, so it is
        /// non-null once Instance has been read.
        /// </summary>
        private Dictionary<string, IValueProviderMediator> _definitionsDic;

        private static ValueProviderFactory _instance = null;
        /// <summary>
        /// Initialize runs right after construction and before the instance is returned, so every
        /// caller sees the default mediators.
        /// </summary>
        public static ValueProviderFactory Instance {
            get
            {
                if (_instance == null)
                {
                    _instance = new ValueProviderFactory();
                    _instance.Initialize();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Kept private so that Instance is the only way to get a factory, which ensures Initialize
        /// has run.
        /// </summary>
        private ValueProviderFactory() {
        }

        /// <summary>
        /// Tries every pair, even after a failure, and returns false if any registration was
        /// refused as a duplicate.
        /// </summary>
        public bool RegisterValueProviderMediators(Dictionary<string, IValueProviderMediator> mediators, bool force = false) {
            bool isSuccess = true;
            foreach (var valueKind in mediators.Keys) {
                if (!RegisterValueProviderMediator(valueKind, mediators[valueKind], force)) {
                    isSuccess = false;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// A new kind is added. An existing kind is replaced only when force is true; otherwise the
        /// error is logged, the old mediator is kept and false is returned. A null valueKind throws
        /// from the dictionary.
        /// </summary>
        public bool RegisterValueProviderMediator(string valueKind, IValueProviderMediator mediator, bool force = false) {
            if (!_definitionsDic.ContainsKey(valueKind)) {
                _definitionsDic.Add(valueKind, mediator);
            } else if (force) {
                _definitionsDic[valueKind] = mediator;
            } else {
                Debug.LogErrorFormat("Error! ValueProviderFactory.RegisterValueKindMediator() - mediator dublicate for valueKind = '{0}'", valueKind);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get list of value providers 
        /// </summary>
        public List<IValueProvider<TValue>> GetProviders<TValue>(string valueKind, object obj) {
            var result = new List<IValueProvider<TValue>>();
            // An ICollection yields one entry per item in enumeration order, including null
            // entries where nothing is found. Any other object, even null, yields a list with
            // exactly one entry.
            var objCollection = obj as ICollection;
            if (null != objCollection) {
                foreach (var objItem in objCollection) {
                    result.Add(GetProvider<TValue>(valueKind, objItem));
                }
            } else {
                result.Add(GetProvider<TValue>(valueKind, obj));
            }

            return result;
        }

        /// <summary>
        /// Get value provider 
        /// </summary>
        public IValueProvider<TValue> GetProvider<TValue>(string valueKind, object obj) {
            // An object that already implements IValueProvider<TValue> is returned without regard
            // to valueKind.
            if (obj is IValueProvider<TValue>) {
                return obj as IValueProvider<TValue>;
            }
            // A mediator's provider of another value type fails the cast and comes back as null.
            // For example, GetProvider<Vector3> with Float_AudioVolume gives null, because that
            // provider is a float provider.
            return GetProviderFromMediator(valueKind, obj) as IValueProvider<TValue>;
        }

        /// <summary>
        /// Get list of value providers 
        /// </summary>
        public List<IValueObjProvider> GetProviders(string valueKind, object obj) {
            var result = new List<IValueObjProvider>();
            var objCollection = obj as ICollection;
            if (null != objCollection) {
                foreach (var objItem in objCollection) {
                    result.Add(GetProvider(valueKind, objItem));
                }
            } else {
                result.Add(GetProvider(valueKind, obj));
            }

            return result;
        }

        /// <summary>
        /// Get value provider 
        /// </summary>
        public IValueObjProvider GetProvider(string valueKind, object obj) {
            // An object that already is an IValueObjProvider is returned unchanged, whatever
            // valueKind says.
            if (obj is IValueObjProvider) {
                return obj as IValueObjProvider;
            }
            return GetProviderFromMediator(valueKind, obj);
        }

        public IValueObjProvider GetProviderFromMediator(string valueKind, object obj) {
            // An unknown kind finds no mediator and returns null instead of throwing.
            var mediator = _definitionsDic.ContainsKey(valueKind) ? _definitionsDic[valueKind] : null;
            return (null != mediator) ? mediator.GetProvider(obj) : null;
        }

        private void Initialize() {
            // Default table, rebuilt only here. Kinds added through RegisterValueProviderMediator
            // become available to every GetProvider call, alongside these defaults.
            _definitionsDic = new Dictionary<string, IValueProviderMediator> {
                {
                    ValueKind.Vector3_TransformGlobalPosition,
                    new Vector3_TransformGlobalPosition_ProviderMediator()
                },
                {
                    ValueKind.Vector3_TransformLocalPosition,
                    new Vector3_TransformLocalPosition_ProviderMediator()
                },
                {
                    ValueKind.Vector3_TransformGlobalScale,
                    new Vector3_TransformGlobalScale_ProviderMediator()
                },
                {
                    ValueKind.Vector3_TransformLocalScale,
                    new Vector3_TransformLocalScale_ProviderMediator()
                },
                {
                    ValueKind.Quaternion_TransformLocalAngle,
                    new Quaternion_TransformLocalAngle_ProviderMediator()
                },
                {
                    ValueKind.Quaternion_TransformGlobalAngle,
                    new Quaternion_TransformGlobalAngle_ProviderMediator()
                },
                {
                    ValueKind.Color_Main,
                    new Color_Main_ProviderMediator()
                },
                {
                    ValueKind.Float_MainColorAlpha,
                    new Float_MainColorAlpha_ProviderMediator()
                },
                {
                    ValueKind.Vector2_LocalSize,
                    new SimpleValueProviderMediator(
                        obj => {
                            // The RectTransform is captured by both lambdas, so the provider keeps
                            // acting on that component; null is returned when the object has none.
                            var rectTransform = ComponentHelper.GetComponent<RectTransform>(obj);
                            // The second lambda given to the same mediator builds a camera rect
                            // size provider through Instantiate, which yields null when no camera
                            // is found.
                            return (null != rectTransform) ? new ProxyValueProvider<Vector2>(() => rectTransform.sizeDelta, value => rectTransform.sizeDelta = value) : null;
                        },
                        obj => CameraRectSizeProvider.Instantiate(obj))
                },
                {
                    ValueKind.Vector2_RectPosition,
                    new SimpleValueProviderMediator(obj => new CameraRectPositionProvider(obj))
                },
                {
                    ValueKind.Float_AudioVolume,
                    new SimpleValueProviderMediator(obj => new AudioSourceVolumeProvider(obj))
                },
                {
                    ValueKind.Float_CameraOrthoSize,
                    new SimpleValueProviderMediator(obj => new CameraOrthographicSizeProvider(obj))
                },
                {
                    ValueKind.Float_FillAmount,
                    new SimpleValueProviderMediator(obj => {
                        // Same proxy pattern for a UI Image's fillAmount, which Unity keeps within
                        // 0 to 1; an object with no Image gives a null provider.
                        var image = ComponentHelper.GetComponent<Image>(obj);
                        return (null != image) ? new ProxyValueProvider<float>(() => image.fillAmount, value => image.fillAmount = value) : null;
                    })
                },
            };

        }
    }
}
