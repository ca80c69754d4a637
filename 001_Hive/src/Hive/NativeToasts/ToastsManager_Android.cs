/*
 * Android toast backend: the text goes to the static showText method of a Java class through
 * Unity's JNI bridge.
 */
using UnityEngine;

namespace Hive.NativeToasts {
	internal class ToastsManager_Android : ToastsManager {

		private AndroidJavaClass _class = new AndroidJavaClass("org.hive.foundation.toasts.ToastsManager");

		public ToastsManager_Android() {
		}

		protected override bool SupportedImpl {
			get { return true; }
		}

		protected override void ShowTextImpl(string text) {
			_class.CallStatic("showText", text);
		}
	}
}
