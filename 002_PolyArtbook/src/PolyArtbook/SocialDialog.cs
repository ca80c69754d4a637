/*
 * Asks the player to follow a social link. Following opens the link and answers "POSITIVE";
 * closing answers "NEGATIVE".
 */
using Hive;
using UnityEngine;

namespace PolyArtbook
{
	public class SocialDialog : Dialog
	{
		[SerializeField]
		private Button _followButton;

		[SerializeField]
		private Button _closeButton;

		private string _link;

		public static void Show(string link, DialogHandler handler)
		{
			Open("SocialDialog", link, handler);
		}

		protected override void Start()
		{
			base.Start();
			_followButton.OnPressed += (sender, args) =>
			{
				Application.OpenURL(_link);
				Close(RES_POSITIVE);
			};
			_closeButton.OnPressed += (sender, args) => Close(RES_NEGATIVE);
		}

		protected override void OnShow(object data)
		{
			_link = (string)data;
		}
	}
}
