/*
 * Android backend for the share sheet. Text and an optional texture, encoded as PNG bytes, go to
 * static methods of a Java class through Unity's JNI bridge. The Java side reports the dismissal
 * through a proxy that turns an int into a ShareDialogResult for the caller's delegate. The photo
 * library and Instagram members return fixed values and never call Java.
 */
using UnityEngine;

namespace Hive.NativeDialogs {
	internal class ShareDialog_Android : ShareDialog {

		private AndroidJavaClass _class = new AndroidJavaClass("org.hive.foundation.dialogs.ShareDialog");

		public ShareDialog_Android() {
		}

		protected override bool SupportedImpl {
			get { return true; }
		}

		protected override void ShowImpl(string text, Texture2D tex, ShareDialogOptions options, ShareDialogDelegate callback) {

			// TextureToPng returns null for a null texture and for an encode that throws (it logs
			// the exception), so a texture that cannot be encoded still shares the text alone.
			var data = TextureToPng(tex);
			if (string.IsNullOrEmpty(text) && data == null) {
				// nothing to share
				return;
			}

			string title = null;
			// Whether there are PNG bytes decides which Java method is called; title is null in
			// both calls.
			if (data == null) {
				// Only Text
				_class.CallStatic("shareText", new object[]{
					title, text
					, new ShareDialogCallbackProxy(callback)
				});
			} else {
				// With image
				_class.CallStatic("shareTextAndImageData", new object[]{
					title, text, data
					, new ShareDialogCallbackProxy(callback)
				});
			}
		}

		protected override void ShowImpl(string text, string filePath, ShareDialogOptions options, ShareDialogDelegate callback) {
		}

		protected override PhotoLibraryPermissionStatus GetPhotoLibraryPermissionImpl() {
			return PhotoLibraryPermissionStatus.Undefined;
		}

		/// <summary>
		/// The callback runs synchronously with Undefined, before the request call returns.
		/// </summary>
		protected override void RequestPhotoLibraryPermissionImpl(PhotoLibraryPermissionDelegate callback) {
			if (callback != null) {
				callback(PhotoLibraryPermissionStatus.Undefined);
			}
		}

		protected override string SaveImageToPhotosImpl(Texture2D tex) {
			// stub
			return null;
		}

		protected override string SaveImageToPhotosImpl(string filePath) {
			// stub
			return null;
		}

		protected override string SaveVideoToPhotosImpl(string filePath) {
			// stub
			return null;
		}

		protected override bool ShareImageToInstagramImpl (Texture2D tex) {
			// stub
			return false;
		}

		protected override bool ShareAssetToInstagramImpl (string assetId) {
			// stub
			return false;
		}

		private class ShareDialogCallbackProxy : AndroidJavaProxy {

			readonly ShareDialogDelegate _callback;

			/// <summary>
			/// Each share that reaches Java builds its own proxy, bound to that call's delegate.
			/// </summary>
			public ShareDialogCallbackProxy(ShareDialogDelegate callback)
				: base("org.hive.foundation.callbacks.AndroidCallbackProxy1") {
				_callback = callback;
			}

			#region org.hive.foundation.callbacks.AndroidCallbackProxy1 implementation

			/// <summary>
			/// The Java side invokes this by name. The int is cast to ShareDialogResult without a
			/// range check, and a null delegate is skipped.
			/// </summary>
			void onComplete (int result) {
				if (_callback != null) {
					_callback((ShareDialogResult)result);
				}
			}

			#endregion
		}
	}
}
