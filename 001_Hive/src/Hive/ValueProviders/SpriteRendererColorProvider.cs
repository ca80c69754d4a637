/*
 * Reads and writes the whole color of a SpriteRenderer, given directly or found on the object
 * through ComponentHelper. The public constructor keeps a null renderer when none is found, so
 * Value then has nothing to act on. Instantiate returns null in that case.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.ValueProviders {
    public class SpriteRendererColorProvider : AbstractValueProvider<Color> {
        private SpriteRenderer _spriteRenderer;

        protected SpriteRendererColorProvider() {
        }

        public SpriteRendererColorProvider(object obj) {
            _spriteRenderer = obj as SpriteRenderer
                ?? ComponentHelper.GetComponent<SpriteRenderer>(obj);
        }

        #region IValueProvider<Color>

        public override Color Value {
            get { return _spriteRenderer.color; }
            set { _spriteRenderer.color = value; }
        }

        #endregion

        /// <summary>
        /// Allows to instiate provider without exceptions, but may return null.
        /// </summary>
        public static SpriteRendererColorProvider Instantiate(object obj) {
            // A SpriteRenderer passed in directly is used as is, without the component lookup.
            var sprite = obj as SpriteRenderer ?? ComponentHelper.GetComponent<SpriteRenderer>(obj);

            return (null != sprite)
                ? new SpriteRendererColorProvider {
                    _spriteRenderer = sprite
                }
                : null;
        }
    }
}
