/*
 * Static entry point for toasts. On first use it lazily creates one backend: it checks
 * HiveFoundation startup, then picks the Android or dummy implementation by the running platform.
 * Supported and ShowText forward to that backend.
 */
using UnityEngine;
using Hive;

namespace Hive.NativeToasts {
	public abstract class ToastsManager {

		private static ToastsManager _instance;

		private static ToastsManager Instance {
			get {
				if (_instance == null) {

					HiveFoundation.AssertStarted();

					_instance = UnityEngine.Application.platform == RuntimePlatform.Android ? (ToastsManager)new ToastsManager_Android() : new ToastsManager_Dummy();

				}
				return _instance;
			}
		}

		/// <summary>
		/// Gets whether the platform supports showing toasts
		/// </summary>
		public static bool Supported {
			get {
				return Instance.SupportedImpl;
			}
		}

		protected abstract bool SupportedImpl { get; }

		public static void ShowText(string text) {
			Instance.ShowTextImpl(text);
		}

		protected abstract void ShowTextImpl(string text);
	}
}
