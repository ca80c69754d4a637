/*
 * Lays a row of equally wide pages side by side in its content: the content is as wide as all
 * the pages together.
 */
using UnityEngine;

namespace PolyArtbook
{
	public class PageSelector : MonoBehaviour
	{
		[SerializeField]
		private RectTransform _content;

		public float width { get; private set; }

		public void Init(float pageWidth, int pages)
		{
			_content.anchoredPosition = Vector2.zero;
			UpdatePage(pageWidth, pages);
		}

		public void UpdatePage(float pageWidth, int pages)
		{
			width = pageWidth;
			_content.sizeDelta = new Vector2(pageWidth * pages, _content.sizeDelta.y);
		}
	}
}
