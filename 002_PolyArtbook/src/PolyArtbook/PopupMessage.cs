/*
 * A short message that shows for a moment and then removes itself.
 */
using Tween;
using UnityEngine;

namespace PolyArtbook
{
	public class PopupMessage : MonoBehaviour
	{
		private const float SHOW_TIME = 2f;

		[SerializeField]
		private TextLabel _label;

		public static PopupMessage Create(string text, Transform parent)
		{
			var message = Instantiate(Resources.Load<PopupMessage>("Prefabs/Result/PopupMessage"), parent);
			message._label.Text = text;
			message.transform.RunTween(new Sequence(new Delay(SHOW_TIME), new DestroyObject(message.gameObject)));
			return message;
		}
	}
}
