/*
 * Lays a row of equally wide pages side by side in its content: the content is as wide as all
 * the pages together, and a page shows when the content stands that many page widths to the left.
 * A finger that swipes across it drags the content along and, lifted, settles it on the next page
 * that way; it takes that touch from the buttons under it.
 */
using System;
using Tween;
using UnityEngine;

namespace PolyArtbook
{
	public class PageSelector : MonoBehaviour
	{
		private const float SETTLE_TIME = 0.25f;

		[SerializeField]
		private RectTransform _content;

		public float width { get; private set; }

		private int _pages;
		private int _page;
		private int _fingerId = -1;
		private bool _dragging;
		private Vector2 _touchStart;

		public void Init(float pageWidth, int pages)
		{
			_content.anchoredPosition = Vector2.zero;
			_page = 0;
			UpdatePage(pageWidth, pages);
		}

		public void UpdatePage(float pageWidth, int pages)
		{
			width = pageWidth;
			_pages = pages;
			_content.sizeDelta = new Vector2(pageWidth * pages, _content.sizeDelta.y);
		}

		private void Update()
		{
			var area = (RectTransform)transform;
			foreach (var touch in Input.touches)
			{
				Vector2 point;
				RectTransformUtility.ScreenPointToLocalPointInRectangle(area, touch.position, Game.Instance.WorldCamera, out point);
				var swipe = point.x - _touchStart.x;
				if (touch.phase == TouchPhase.Began && _fingerId < 0 && area.rect.Contains(point))
				{
					_fingerId = touch.fingerId;
					_dragging = false;
					_touchStart = point;
					_content.StopAllTweens();
				}
				else if (touch.fingerId == _fingerId && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
				{
					_fingerId = -1;
					if (_dragging)
					{
						_page = Mathf.Clamp(_page - Math.Sign(swipe), 0, _pages - 1);
						var position = _content.localPosition + new Vector3(-_page * width - _content.anchoredPosition.x, 0, 0);
						_content.RunTween(new EaseSinOut(new PositionTo(position, SETTLE_TIME)));
					}
				}
				else if (touch.fingerId == _fingerId && (_dragging || Mathf.Abs(swipe) > ScrollView.DRAG_THRESHOLD))
				{
					if (!_dragging)
					{
						_dragging = true;
						Button.Cancel(_fingerId);
					}
					_content.anchoredPosition = new Vector2(Mathf.Clamp(-_page * width + swipe, -(_pages - 1) * width, 0), _content.anchoredPosition.y);
				}
			}
		}
	}
}
