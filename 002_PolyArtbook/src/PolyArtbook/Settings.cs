/*
 * The settings screen that the gallery's menu opens: music, sound and eco mode switches kept in
 * Player, purchase restore and the legal links. Closing it unloads its scene and hands control back
 * through the callback given to Show.
 */
using System;
using Hive;
using Hive.IO.StorageFiles;
using PolyArtbook.Serialization;
using UnityEngine;
using SceneManager = Hive.SceneManager;

namespace PolyArtbook
{
	public class Settings : SceneScreen, ISelfAnimatible
	{
		[SerializeField] private SelectScaleButton _musicButton;
		[SerializeField] private SelectScaleButton _soundButton;
		[SerializeField] private SelectScaleButton _ecoModeButton;
		[SerializeField] private Button _restoreButton;
		[SerializeField] private Button _termsButton;
		[SerializeField] private Button _privacyButton;
		[SerializeField] private Button _subscriptionButton;
		[SerializeField] private Button _closeButton;
		[SerializeField] private RectTransform _content;

		/// <summary>
		/// Callback from the load data, handed to the out transition so the caller regains control
		/// once the scene unloads.
		/// </summary>
		private SceneLoadedHandler _onClose;

		protected override void Start()
		{
			base.Start();

			// Read once; the button handlers capture this same Player instance.
			var player = StorageFileSingleton<Player>.Instance;
			_musicButton.Selected = player.BgmEnabled;
			_soundButton.Selected = player.SfxEnabled;
			_ecoModeButton.Selected = player.EcoMode;

			// The chained assignment flips the Player flag and shows the new value on the button
			// in one step.
			_musicButton.OnPressed += (sender, args) => _musicButton.Selected = player.BgmEnabled = !player.BgmEnabled;
			_soundButton.OnPressed += (sender, args) => _soundButton.Selected = player.SfxEnabled = !player.SfxEnabled;
			_ecoModeButton.OnPressed += (sender, args) =>
			{
				_ecoModeButton.Selected = player.EcoMode = !player.EcoMode;
				// Eco mode on turns global shadows off, and off turns them back on.
				Polygon.SetGlobalShadow(!player.EcoMode);
			};
			_restoreButton.OnPressed += (sender, args) => IapHelper.RestorePurchases();
			_termsButton.OnPressed += (sender, args) => Application.OpenURL(Const.TermsOfUseUrl);
			_privacyButton.OnPressed += (sender, args) => Application.OpenURL(Const.PrivacyPolicyUrl);
			_subscriptionButton.OnPressed += (sender, args) => Application.OpenURL(Const.AutoRenewableSubscriptionPageUrl);
			_closeButton.OnPressed += (sender, args) => SceneManager.Instance.UnloadScene(new SelfAnimatibleOutTransition(gameObject.scene, _onClose));
		}

		public override void OnLoaded(object data)
		{
			// The load data must be a SceneLoadedHandler or this cast throws.
			_onClose = (SceneLoadedHandler)data;
		}

		public static void Show(SceneLoadedHandler onClose)
		{
			// The close callback travels with the in transition.
			SceneManager.Instance.LoadScene(new SelfAnimatibleInTransition("Settings", onClose));
		}

		public void AnimateIn(Action onCompleted)
		{
			// Starts one background width to the left and slides to zero over 0.5 s, easing out;
			// with width 10 it moves from x = -10 to 0, then onCompleted runs.
			_content.anchoredPosition = Vector2.left * Background.Instance.Width;
			_content.transform.RunTween(new Tween.Sequence(
				new Tween.EaseExponentialOut(new Tween.PositionTo(Vector3.zero, 0.5f, Space.Self, Tween.Axes.XY)),
				new Tween.InvokeAction(onCompleted)));
		}

		public void AnimateOut(Action onCompleted)
		{
			// Mirrors AnimateIn: slides to one width right, easing in, and onCompleted runs only
			// after the motion ends.
			_content.transform.RunTween(new Tween.Sequence(
				new Tween.EaseExponentialIn(new Tween.PositionTo(Vector2.right * Background.Instance.Width, 0.5f, Space.Self, Tween.Axes.XY)),
				new Tween.InvokeAction(onCompleted)));
		}
	}
}
