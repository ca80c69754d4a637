/*
 * Asks the player to rate the game. Rating marks the game rated, reports it and opens the
 * game's store page, answering "POSITIVE"; later answers "NEGATIVE".
 */
using Hive;
using PolyArtbook.Serialization;
using PolyArtbook.Tools;
using UnityEngine;

namespace PolyArtbook
{
	public class RateUsDialog : Dialog
	{
		[SerializeField]
		private Button _rateButton;

		[SerializeField]
		private Button _laterButton;

		public static void Show(DialogHandler handler)
		{
			Open("RateUsDialog", null, handler);
		}

		protected override void Start()
		{
			base.Start();
			_rateButton.OnPressed += (sender, args) =>
			{
				Player.Instance.GameIsRated = true;
				Analytics.GameIsRated();
				Application.OpenURL(AppProfile.Instance.GetApplicationPageUrl());
				Close(RES_POSITIVE);
			};
			_laterButton.OnPressed += (sender, args) => Close(RES_NEGATIVE);
		}
	}
}
