/*
 * Offers two ways into a premium artwork: a watched rewarded video answers "SHOW_VIDEO"; a
 * subscription bought through the SubscribeDialog it opens answers "SHOW_SUBSCRIPTION_DIALOG".
 * Closing answers "NEGATIVE".
 */
using Hive;
using PolyArtbook.Tools;
using UnityEngine;

namespace PolyArtbook
{
	public class OpenPremiumContentDialog : Dialog
	{
		public const string RES_SHOW_VIDEO = "SHOW_VIDEO";
		public const string RES_SHOW_SUBSCRIPTION_DIALOG = "SHOW_SUBSCRIPTION_DIALOG";

		[SerializeField]
		private Button _videoButton;

		[SerializeField]
		private Button _subscribeButton;

		[SerializeField]
		private Button _closeButton;

		/// <summary>
		/// Kept from OnShow so the video callback can report the artwork's name.
		/// </summary>
		private Gameplay.Data _data;

		public static void Show(Gameplay.Data data, DialogHandler handler)
		{
			Open("OpenPremiumContentDialog", data, handler);
		}

		protected override void Start()
		{
			base.Start();
			// A false result (video not watched) leaves the dialog open with no answer.
			_videoButton.OnPressed += (sender, args) => AdsHelper.ShowRewaredVideo("PremiumContent", (result) =>
			{
				if (result)
				{
					Analytics.AdsIsWatch(_data.ArtworkData.Name);
					Close(RES_SHOW_VIDEO);
				}
			});
			// The SubscribeDialog opens over this one; any answer other than NEGATIVE, i.e. a
			// bought subscription, closes this dialog too.
			_subscribeButton.OnPressed += (sender, args) => SubscribeDialog.Show(SubscribeDialog.Type.Default, (dialog, result) =>
			{
				if (result != RES_NEGATIVE)
				{
					Close(RES_SHOW_SUBSCRIPTION_DIALOG);
				}
			});
			_closeButton.OnPressed += (sender, args) => Close(RES_NEGATIVE);
		}

		protected override void OnShow(object data)
		{
			_data = (Gameplay.Data)data;
		}
	}
}
