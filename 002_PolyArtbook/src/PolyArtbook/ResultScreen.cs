/*
 * Shows the end-of-puzzle overlay as its own scene. Show packs the callback, victory flag and
 * Gameplay into Data and loads "Result", and OnLoaded unpacks it to choose which buttons appear.
 * The buttons lead to closing with RES_EXIT, replaying after a confirmation dialog, sharing a
 * screenshot, or copying the hashtag. Close unloads the scene and hands the result string to the
 * callback, which Gameplay.ShowResult acts on.
 */
using System;
using System.IO;
using Hive;
using Hive.PellaVik;
using Hive.NativeDialogs;
using PolyArtbook.Tools;
using SmartLocalization;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SceneManager = Hive.SceneManager;

namespace PolyArtbook
{
	public class ResultScreen : SceneScreen, ISelfAnimatible
	{
		private struct Data
		{
			public Action<string> OnClose;
			public bool Victory;
			public Gameplay Gameplay;
		}

		/// <summary>
		/// Result strings passed to the OnClose callback.
		/// </summary>
		public const string RES_EXIT = "EXIT";
		public const string RES_REPLAY = "REPLAY";

		[SerializeField]
		private Screenshoter _screenShooter;

		[SerializeField]
		private Button _closeButton;

		[SerializeField]
		private Button _retryButton;

		[SerializeField]
		private Button _localShareButton;

		[SerializeField]
		private Button _shareButton;

		[SerializeField]
		private Button _instagramButton;

		[SerializeField]
		private Button _hashtagButton;

		[SerializeField]
		private Transform _messageRoot;

		[SerializeField]
		private RectTransform _content;

		private Data _data;

		private PopupMessage _popupMessage;
		/// <summary>
		/// Set on the first hashtag copy and reported with each share attempt.
		/// </summary>
		private bool _hashTagIsUsed = false;
		/// <summary>
		/// Screenshot taken on the first share and reused by later shares.
		/// </summary>
		private Texture2D _sharedImage;

		protected override void Start()
		{
			base.Start();
			Canvas.worldCamera = Game.Instance.WorldCamera;
			_closeButton.OnPressed += (sender, args) => Close(RES_EXIT);
			_retryButton.OnPressed += (sender, args) => Replay();
			_localShareButton.OnPressed += (sender, args) => LocalShare();
			_shareButton.OnPressed += (sender, args) => Share();
			_instagramButton.OnPressed += (sender, args) => ShareInstagram();
			_hashtagButton.OnPressed += (sender, args) => CopyTagToClipboard();
		}

		public override void OnLoaded(object data)
		{
			_data = (Data) data;
			// Retry is offered only after a non-victory result.
			_retryButton.gameObject.SetActive(!_data.Victory);
			_localShareButton.gameObject.SetActive(false);
			_instagramButton.gameObject.SetActive(false);
		}

		/// <summary>
		/// Match-completed analytics fire only for victories.
		/// </summary>
		public static void Show(Action<string> onClose, bool victory, Gameplay gameplay)
		{
			if (victory)
			{
				AnalyticsHelper.OnMatchCompleted();
			}
			var data = new Data {OnClose = onClose, Victory = victory, Gameplay = gameplay};
			SceneManager.Instance.LoadScene(new SelfAnimatibleInTransition("Result", data));
		}

		/// <summary>
		/// Notification permission is requested only on exit. The callback runs after the unload
		/// has been requested.
		/// </summary>
		private void Close(string result = RES_EXIT)
		{
			if(result == RES_EXIT)
			{
				LocalNotifications.RequestPermissions();
			}
            SceneManager.Instance.UnloadScene(new SelfAnimatibleOutTransition(gameObject.scene));
			if (_data.OnClose != null)
			{
				_data.OnClose(result);
			}
		}

		private void ShowPopupMessage(string key)
		{
			// Only one popup at a time: a new message is ignored while the previous one still
			// exists.
			if (_popupMessage) return;
			var message = LanguageManager.Instance.GetTextValue(key);
			_popupMessage = PopupMessage.Create(message, _messageRoot);
		}

		public void CopyTagToClipboard()
		{
			// The clipboard is written only the first time, but the confirmation popup shows on
			// every press.
			if (!_hashTagIsUsed)
			{
				GUIUtility.systemCopyBuffer = Const.GameHashtag;
				_hashTagIsUsed = true;
			}
			ShowPopupMessage("Result.HashtagMessage");
		}

		private void Replay()
		{
			var data = new MessageDialog.Data
			{
				message = LanguageManager.Instance.GetTextValue("Common.RestartThePuzzle"),
				okButtonText = LanguageManager.Instance.GetTextValue("Common.Yes"),
				cancelButtonText = LanguageManager.Instance.GetTextValue("Common.No")
			};

			// Only the positive answer closes with RES_REPLAY; any other answer leaves the result
			// screen open.
			MessageDialog.Show(data, (sender, res) =>
			{
				if (res == MessageDialog.RES_POSITIVE)
				{
					Close(RES_REPLAY);
				}
			});
		}

		private void Share()
		{
			// The artwork name is read from the Gameplay passed into Show.
			var art = _data.Gameplay.GetData().ArtworkData;
			Analytics.AttemtToShare(art.Name, Analytics.SharingDestination.Native, _hashTagIsUsed);
			if (_sharedImage == null)
			{
				_sharedImage = _screenShooter.Take();
			}
			ShareDialog.Show(AppProfile.Instance.GetApplicationPageUrl(), _sharedImage);
		}

		private void LocalShare()
		{
		}

		private void ShareInstagram()
		{
		}

		public void AnimateIn(Action onCompleted)
		{
			// Slides in from one background width to the left, mirroring Gameplay's frame
			// animation.
			_content.anchoredPosition = Vector2.left * Background.Instance.Width;
			_content.transform.RunTween(new Tween.Sequence(
				new Tween.EaseExponentialOut(new Tween.PositionTo(Vector3.zero, 0.5f, Space.Self, Tween.Axes.XY)),
				new Tween.InvokeAction(onCompleted)));
		}

		public void AnimateOut(Action onCompleted)
		{
			_content.transform.RunTween(new Tween.Sequence(
				new Tween.EaseExponentialIn(new Tween.PositionTo(Vector2.right * Background.Instance.Width, 0.5f, Space.Self, Tween.Axes.XY)),
				new Tween.InvokeAction(onCompleted)));
		}
	}
}
