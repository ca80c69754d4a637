/*
 * The subscription offer. Each button buys its subscription through IapHelper and, once the
 * purchase succeeds, answers "WEEK_SUBSCRIPTION", "MONTH_SUBSCRIPTION" or "YEAR_SUBSCRIPTION"; a
 * failed purchase leaves the offer open. Closing answers "NEGATIVE". The choice is reported; the
 * offers shown by the game itself (Compact, Popup) count as promoted ones.
 */
using Hive;
using Hive.InAppPurchases;
using PolyArtbook.Tools;
using UnityEngine;

namespace PolyArtbook
{
	public class SubscribeDialog : Dialog
	{
		public enum Type
		{
			Default,
			Compact,
			Popup
		}

		[SerializeField]
		private Button _weekButton;

		[SerializeField]
		private Button _monthButton;

		[SerializeField]
		private Button _yearButton;

		[SerializeField]
		private Button _closeButton;

		private Type _type;

		public static void Show(Type type, DialogHandler handler = null)
		{
			Open("SubscribeDialog", type, handler);
		}

		protected override void Start()
		{
			base.Start();
			_weekButton.OnPressed += (sender, args) => Purchase(InAppProducts.WeeklyTrialSubscription, "WEEK_SUBSCRIPTION");
			_monthButton.OnPressed += (sender, args) => Purchase(InAppProducts.MonthlySubscription, "MONTH_SUBSCRIPTION");
			_yearButton.OnPressed += (sender, args) => Purchase(InAppProducts.YearlySubscription, "YEAR_SUBSCRIPTION");
			_closeButton.OnPressed += (sender, args) => Answer(RES_NEGATIVE);
		}

		protected override void OnShow(object data)
		{
			_type = (Type)data;
		}

		private void Purchase(InAppProduct product, string result)
		{
			IapHelper.PurchaseProduct(product, (succeeded) =>
			{
				if (succeeded)
				{
					Answer(result);
				}
			});
		}

		private void Answer(string result)
		{
			Analytics.VipScreenIsUsed(result, _type == Type.Default ? Analytics.SubscriberType.Standart : Analytics.SubscriberType.PR);
			Close(result);
		}
	}
}
