using UnityEngine;
using Hive;
using Hive.NativeDialogs;

namespace Hive.NativeDialogs {
	public abstract class ShareDialog {

		private static ShareDialog _instance;

		/// <summary>
		/// Gets whether the platform supports showing the share sheet (action sheet)
		/// </summary>
		public static bool Supported {
			get {
				return Instance.SupportedImpl;
			}
		}

		protected abstract bool SupportedImpl { get; }

		private static ShareDialog Instance {
			get {
				if (_instance == null) {
					HiveFoundation.AssertStarted();

					_instance = UnityEngine.Application.platform == RuntimePlatform.Android ? (ShareDialog)new ShareDialog_Android() : new ShareDialog_Dummy();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Shows an action sheet with standard actions and the given text and optional image to share
		/// </summary>
		/// <param name="text">Text.</param>
		/// <param name="tex">Optional texture to share.</param>
		/// <param name="options">Options for showing the action sheet.</param>
		/// <param name="callback">Called when the action sheet has been dismissed.</param>
		public static void Show(
			string text
			, Texture2D tex = null
			, ShareDialogOptions options = ShareDialogOptions.None
			, ShareDialogDelegate callback = null) {
			if (string.IsNullOrEmpty(text) && tex == null) {
				return;
			}
			Instance.ShowImpl(text, tex, options, callback);
		}

		/// <summary>
		/// Shows an action sheet with standard actions and the given text and optional image to share
		/// </summary>
		/// <param name="text">Text.</param>
		/// <param name="filePath">File path of the file to share.</param>
		/// <param name="options">Options for showing the action sheet.</param>
		/// <param name="callback">Called when the action sheet has been dismissed.</param>
		public static void Show(
			string text
			, string filePath
			, ShareDialogOptions options = ShareDialogOptions.None
			, ShareDialogDelegate callback = null) {
			if (string.IsNullOrEmpty(text) && string.IsNullOrEmpty(filePath)) {
				return;
			}
			Instance.ShowImpl(text, filePath, options, callback);
		}

		/// <summary>
		/// Gets the current photo library permission status
		/// </summary>
		/// <returns>The photo library permission.</returns>
		public static PhotoLibraryPermissionStatus GetPhotoLibraryPermission() {
			return Instance.GetPhotoLibraryPermissionImpl();
		}

		/// <summary>
		/// Request permission for accessing the photo library.
		/// Show a dialog for the user to allow accessing the photo library. (iOS and Android M)
		/// </summary>
		/// <param name="callback">Called with the current photo library permission status.</param>
		public static void RequestPhotoLibraryPermission(PhotoLibraryPermissionDelegate callback) {
			Instance.RequestPhotoLibraryPermissionImpl(callback);
		}

		/// <summary>
		/// Saves the given texture to the photo library.
		/// On iOS the texture is converted to a file of type PNG.
		/// </summary>
		/// <param name="tex">texture to save.</param>
		/// <returns>File path</returns>
		public static string SaveImageToPhotos(Texture2D tex) {
			return Instance.SaveImageToPhotosImpl(tex);
		}

		/// <summary>
		/// Saves the image to photo library.
		/// </summary>
		/// <returns>The image to photo library.</returns>
		/// <param name="filePath">File path of the image to save.</param>
		public static string SaveImageToPhotos(string filePath) {
			return Instance.SaveImageToPhotosImpl(filePath);
		}

		/// <summary>
		/// Saves the video to photo library.
		/// </summary>
		/// <returns>The video to photo library.</returns>
		/// <param name="filePath">File path of the video to save.</param>
		public static string SaveVideoToPhotos(string filePath) {
			return Instance.SaveVideoToPhotosImpl(filePath);
		}

		/// <summary>
		/// Shares image directly to Instagram.
		/// Caption is not supported by the Instagram API at the moment.
		/// </summary>
		/// <param name="texture">Texture.</param>
		/// <param name="openAppStore">If set to <c>true</c>, tries to open App Store or Marketplace with the Instagram URL.</param>
		public static bool ShareImageToInstagram(Texture2D texture, bool openAppStore = false) {
			if (texture == null) {
				return false;
			}

			var r = Instance.ShareImageToInstagramImpl(texture);
			if (!r && openAppStore) {
				UnityEngine.Application.OpenURL(AppProfile.Instance.GetApplicationPageUrl(AppUrlType.PlatformDefault, "389801252"));
			}
			return r;
		}

		/// <summary>
		/// Shares an asset from Instagram.
		/// </summary>
		/// <param name="assetId">Asset identifier.</param>
		/// <param name="openAppStore">If set to <c>true</c>, tries to open App Store or Marketplace with the Instagram URL.</param>
		public static bool ShareAssetToInstagram(string assetId, bool openAppStore = false) {
			if (string.IsNullOrEmpty(assetId)) {
				return false;
			}

			var r = Instance.ShareAssetToInstagramImpl(assetId);
			if (!r && openAppStore) {
				UnityEngine.Application.OpenURL(AppProfile.Instance.GetApplicationPageUrl(AppUrlType.PlatformDefault, "389801252"));
			}
			return r;
		}

		protected abstract void ShowImpl(string text, Texture2D tex, ShareDialogOptions options, ShareDialogDelegate callback);
		protected abstract void ShowImpl(string text, string filePath, ShareDialogOptions options, ShareDialogDelegate callback);
		protected abstract PhotoLibraryPermissionStatus GetPhotoLibraryPermissionImpl();
		protected abstract void RequestPhotoLibraryPermissionImpl(PhotoLibraryPermissionDelegate callback);
		protected abstract string SaveImageToPhotosImpl(Texture2D tex);
		protected abstract string SaveImageToPhotosImpl(string filePath);
		protected abstract string SaveVideoToPhotosImpl(string filePath);
		protected abstract bool ShareImageToInstagramImpl(Texture2D tex);
		protected abstract bool ShareAssetToInstagramImpl(string assetId);

		protected byte[] TextureToPng(Texture2D tex) {
			if (tex == null) {
				return null;
			}
			byte[] data = null;
			try {
				data = tex.EncodeToPNG();
			} catch (System.Exception e) {
				Debug.LogException(e);
			}
			return data;
		}
	}
}
