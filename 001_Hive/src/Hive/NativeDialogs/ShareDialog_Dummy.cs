/*
 * Fallback backend for every platform other than Android. It reports no share support and ignores
 * share requests. It treats photo library permission as Authorized, returns null from the save
 * methods and returns false from the Instagram methods, so callers see no action and no error.
 */
using UnityEngine;

namespace Hive.NativeDialogs {
	internal class ShareDialog_Dummy : ShareDialog {

		public ShareDialog_Dummy() {
		}

		protected override bool SupportedImpl {
			get { return false; }
		}

		protected override void ShowImpl(string text, Texture2D tex, ShareDialogOptions options, ShareDialogDelegate callback) {
			// stub
		}

		protected override void ShowImpl(string text, string filePath, ShareDialogOptions options, ShareDialogDelegate callback) {
			// stub
		}

		protected override PhotoLibraryPermissionStatus GetPhotoLibraryPermissionImpl() {
			// stub
			return PhotoLibraryPermissionStatus.Authorized;
		}

		/// <summary>
		/// The callback runs synchronously with Authorized, before RequestPhotoLibraryPermission
		/// returns.
		/// </summary>
		protected override void RequestPhotoLibraryPermissionImpl(PhotoLibraryPermissionDelegate callback) {
			// stub
			if (callback != null) {
				callback(PhotoLibraryPermissionStatus.Authorized);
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

		protected override bool ShareImageToInstagramImpl(Texture2D tex) {
			// stub
			return false;
		}

		protected override bool ShareAssetToInstagramImpl(string assetId) {
			// stub
			return false;
		}
	}
}
