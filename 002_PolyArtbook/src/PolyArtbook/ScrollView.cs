/*
 * A scroll area whose content rect holds the scrolled elements.
 */
using UnityEngine;

namespace PolyArtbook
{
	public class ScrollView : MonoBehaviour
	{
		public RectTransform content;
	}
}
