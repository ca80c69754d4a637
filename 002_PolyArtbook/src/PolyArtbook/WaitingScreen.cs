/*
 * The screen that covers the game while a store call runs. Show and Hide may come before the
 * screen has loaded; a screen no longer wanted then closes as soon as it loads. AlertAndHide
 * hides it and tells the player the message, calling back once the message is dismissed (at
 * once when there is none).
 */
using System;
using Hive;
using SmartLocalization;

namespace PolyArtbook
{
	public class WaitingScreen : Dialog
	{
		private static WaitingScreen _instance;
		private static bool _shown;

		public static void Show()
		{
			if (_shown) return;
			_shown = true;
			if (_instance == null)
			{
				Open("WaitingScreen", null, null);
			}
		}

		public static void Hide()
		{
			_shown = false;
			if (_instance != null)
			{
				_instance.Close(null);
				_instance = null;
			}
		}

		public static void AlertAndHide(string message, Action then)
		{
			Hide();
			if (string.IsNullOrEmpty(message))
			{
				if (then != null) then();
				return;
			}
			var data = new MessageDialog.Data
			{
				message = message,
				okButtonText = LanguageManager.Instance.GetTextValue("Common.OK"),
				okButtonOnly = true
			};
			MessageDialog.Show(data, (sender, result) =>
			{
				if (then != null) then();
			});
		}

		protected override void OnShow(object data)
		{
			if (_shown && _instance == null)
			{
				_instance = this;
			}
			else
			{
				Close(null);
			}
		}
	}
}
