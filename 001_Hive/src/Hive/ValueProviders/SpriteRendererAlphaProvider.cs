/*
 * Reads and writes the alpha of a SpriteRenderer's color; the renderer can be passed directly or
 * found on the object. Instantiate returns null when no renderer is found, and it ignores its
 * colorFieldName argument.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class SpriteRendererAlphaProvider : AbstractValueProvider<float> {
        private SpriteRenderer _spriteRenderer;

        protected SpriteRendererAlphaProvider() {
        }

        public SpriteRendererAlphaProvider(object obj) {
            _spriteRenderer = obj as SpriteRenderer
                ?? ComponentHelper.GetComponent<SpriteRenderer>(obj);
        }

        #region IValueProvider<float>

        public override float Value {
            get { return _spriteRenderer.color.a; }
            set {
                // The color is rebuilt from the current r, g and b with the new alpha, so only
                // alpha changes.
                _spriteRenderer.color = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, value);
            }
        }

        #endregion

        /// <summary>
        /// Allows to instiate provider without exceptions, but may return null.
        /// </summary>
        public static SpriteRendererAlphaProvider Instantiate(object obj, string colorFieldName = null) {
            var sprite = obj as SpriteRenderer ?? ComponentHelper.GetComponent<SpriteRenderer>(obj);

            return (null != sprite)
                ? new SpriteRendererAlphaProvider {
                    _spriteRenderer = sprite
                }
                : null;
        }
    }
}
