/*
 * A message with an OK button and, unless okButtonOnly, a cancel button. OK answers "POSITIVE",
 * cancel "NEGATIVE". A message without text is not shown.
 */
using Hive;
using UnityEngine;

namespace PolyArtbook
{
	public class MessageDialog : Dialog
	{
		/// <summary>
		/// Payload handed through Open to OnShow.
		/// </summary>
		public struct Data
		{
			public string message;
			public string okButtonText;
			public string cancelButtonText;
			public bool okButtonOnly;
		}

		[SerializeField]
		private TextLabel _message;

		[SerializeField]
		private Button _okButton;

		[SerializeField]
		private TextLabel _okButtonLabel;

		[SerializeField]
		private Button _cancelButton;

		[SerializeField]
		private TextLabel _cancelButtonLabel;

		public static void Show(Data data, DialogHandler handler = null)
		{
			// With no text the dialog never opens and the handler is never called.
			if (string.IsNullOrEmpty(data.message)) return;
			Open("MessageDialog", data, handler);
		}

		protected override void Start()
		{
			base.Start();
			// Subscribed once per instance in Start, so each button closes with its fixed answer.
			_okButton.OnPressed += (sender, args) => Close(RES_POSITIVE);
			_cancelButton.OnPressed += (sender, args) => Close(RES_NEGATIVE);
		}

		protected override void OnShow(object data)
		{
			// The Open payload must be a Data; anything else makes this cast throw.
			var messageData = (Data)data;
			_message.Text = messageData.message;
			_okButtonLabel.Text = messageData.okButtonText;
			_cancelButtonLabel.Text = messageData.cancelButtonText;
			// The cancel label is still set even when the button is hidden.
			_cancelButton.gameObject.SetActive(!messageData.okButtonOnly);
		}
	}
}
