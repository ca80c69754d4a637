/*
 * Stands in for Unity's UI: Canvas and RenderMode (UnityEngine), UIBehaviour
 * (UnityEngine.EventSystems), CanvasScaler, GridLayoutGroup and Image (UnityEngine.UI). They hold
 * their settings; nothing is drawn. A GridLayoutGroup lays its children out, as taps land by
 * position.
 */
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float planeDistance = 100f;
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }

        public ScaleMode uiScaleMode;
        public ScreenMatchMode screenMatchMode;
        public float referencePixelsPerUnit = 100f;
        public Vector2 referenceResolution = new Vector2(800f, 600f);
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize = new Vector2(100f, 100f);

        // As the engine does before a frame is drawn: the active children take cells of cellSize
        // row by row from the upper left corner, as many a row as the rect's width holds.
        void LateUpdate()
        {
            var rect = ((RectTransform)transform).rect;
            var columns = Mathf.Max(1, (int)(rect.width / cellSize.x));
            var i = 0;
            foreach (var child in transform._children)
            {
                if (!child.gameObject.activeSelf) continue;
                var cell = child as RectTransform;
                var pivot = cell != null ? cell.pivot : new Vector2(0.5f, 0.5f);
                if (cell != null) cell.sizeDelta = cellSize;
                child.localPosition = new Vector3(rect.xMin + (i % columns + pivot.x) * cellSize.x, rect.yMax - (i / columns + 1 - pivot.y) * cellSize.y, child.localPosition.z);
                i++;
            }
        }
    }

    public class Image : UIBehaviour
    {
        [SerializeField] private float _fillAmount = 1f;

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }
}
