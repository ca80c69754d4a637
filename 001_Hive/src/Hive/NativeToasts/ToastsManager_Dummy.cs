/*
 * Toast backend for other platforms: it reports no support and ignores all text.
 */
using UnityEngine;

namespace Hive.NativeToasts {
	internal class ToastsManager_Dummy : ToastsManager {

		public ToastsManager_Dummy() {
		}

		protected override bool SupportedImpl {
			get { return false; }
		}

		protected override void ShowTextImpl(string text) {
			// stub
		}
	}
}
