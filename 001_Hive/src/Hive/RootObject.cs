/*
 * Base component for a scene's UI root. It holds the Canvas, the CanvasScaler, an optional
 * Animator and the IsHided flag that the transitions poll. Subclasses override OnLoaded and
 * OnBackButtonPressed, and TryRiseOnDataLoaded raises OnDataLoaded for code in the same assembly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hive
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(Canvas))]
    [RequireComponent(typeof(CanvasScaler))]
    public abstract class RootObject : MonoBehaviour
    {
        public Canvas Canvas;
        public CanvasScaler CanvasScaler;
        public Animator Animator;

        [Tooltip("Disable animator for scene's lifetime.")]
        public bool DisableAnimator = true;

        [HideInInspector]
        public bool IsHided;

        protected virtual void Start()
        {
        }

        /// <summary>
        /// Runs when the component is added or reset in the editor. It puts the canvas in camera
        /// space and scales it against a 1080×1920 portrait reference, expanding so that the whole
        /// reference area stays visible on any aspect ratio.
        /// </summary>
        protected virtual void Reset()
        {
            if (Canvas == null)
                Canvas = base.GetComponent<Canvas>();
            Canvas.renderMode = RenderMode.ScreenSpaceCamera;

            CanvasScaler = base.GetComponent<CanvasScaler>();
            CanvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            CanvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
            CanvasScaler.referencePixelsPerUnit = 1f;
            CanvasScaler.referenceResolution = new Vector2(1080f, 1920f);
        }

        public virtual void OnLoaded(object data)
        {
        }

        public event RootLoadedHandler OnDataLoaded;

        internal void TryRiseOnDataLoaded()
        {
            if (OnDataLoaded != null)
                OnDataLoaded(this);
        }

        private void SetHidedTrue()
        {
            this.IsHided = true;
        }

        private void SetHidedFalse()
        {
            this.IsHided = false;
        }

        public virtual void OnBackButtonPressed()
        {
        }
    }
}
