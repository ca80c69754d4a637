/*
 * A scroll area whose content rect holds the scrolled elements. A finger that goes down over it
 * and moves up or down drags the content along, kept so that the area's centre stays over the
 * content, and takes that touch from the buttons under it; a touch that doesn't move is left to
 * them.
 */
using UnityEngine;

namespace PolyArtbook
{
	public class ScrollView : MonoBehaviour
	{
		public const float DRAG_THRESHOLD = 10f;

		public RectTransform content;

		private int _fingerId = -1;
		private bool _dragging;
		private Vector2 _touchStart;
		private Vector3 _contentStart;

		private void Update()
		{
			var area = (RectTransform)transform;
			foreach (var touch in Input.touches)
			{
				Vector2 point;
				RectTransformUtility.ScreenPointToLocalPointInRectangle(area, touch.position, Game.Instance.WorldCamera, out point);
				if (touch.phase == TouchPhase.Began && _fingerId < 0 && area.rect.Contains(point))
				{
					_fingerId = touch.fingerId;
					_dragging = false;
					_touchStart = point;
					_contentStart = content.localPosition;
				}
				else if (touch.fingerId == _fingerId && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
				{
					_fingerId = -1;
				}
				else if (touch.fingerId == _fingerId && (_dragging || Mathf.Abs(point.y - _touchStart.y) > DRAG_THRESHOLD))
				{
					if (!_dragging)
					{
						_dragging = true;
						Button.Cancel(_fingerId);
					}
					var center = area.rect.center.y;
					var y = Mathf.Clamp(_contentStart.y + point.y - _touchStart.y, center - content.rect.yMax, center - content.rect.yMin);
					content.localPosition = new Vector3(_contentStart.x, y, _contentStart.z);
				}
			}
		}
	}
}
