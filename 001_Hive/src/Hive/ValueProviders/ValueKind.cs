/*
 * String keys that name kinds of value, each equal to its constant's name. ValueProviderFactory
 * uses them to choose a mediator.
 */
namespace Hive.ValueProviders {
    public class ValueKind {
        public const string Vector3_TransformLocalPosition = "Vector3_TransformLocalPosition";
        public const string Vector3_TransformGlobalPosition = "Vector3_TransformGlobalPosition";
        public const string Vector3_TransformLocalScale = "Vector3_TransformLocalScale";
        public const string Vector3_TransformGlobalScale = "Vector3_TransformGlobalScale";
        /// <summary>
        /// The factory's default mediator for this kind is given two lambdas, one for a
        /// RectTransform's sizeDelta and one for a camera's rect size.
        /// </summary>
        public const string Vector2_LocalSize = "Vector2_LocalSize";
        /// <summary>
        /// The factory's default mediator for this kind builds a CameraRectPositionProvider.
        /// </summary>
        public const string Vector2_RectPosition = "Vector2_RectPosition";
        public const string Quaternion_TransformLocalAngle = "Quaternion_TransformLocalAngle";
        public const string Quaternion_TransformGlobalAngle = "Quaternion_TransformGlobalAngle";
        public const string Color_Main = "Color_Main";

        public const string Float_MainColorAlpha = "Float_MainColorAlpha";

        public const string Float_RectPosition = "Float_RectPosition";
        public const string Float_AudioVolume = "Float_AudioVolume";

        public const string Float_CameraOrthoSize = "Float_CameraOrthoSize";

        /// <summary>
        /// The factory's default mediator for this kind wraps a UI Image's fillAmount.
        /// </summary>
        public const string Float_FillAmount = "Float_FillAmount";
    }
}
