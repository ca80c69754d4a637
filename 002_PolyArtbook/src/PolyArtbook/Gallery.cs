/*
 * Builds a gallery screen with two pages that slide sideways: a grid of every artwork, and a
 * "MyWorks" page that lists only edited artworks that are not bundles. Start reads the artwork
 * library and filters it for each page. It fills each scroll view with preview buttons and sizes
 * the scroll content so the current artwork's row is in view. It then wires the page buttons and
 * subscription refreshes. MovePages tweens both scroll views by one screen width and keeps the
 * page in a static property, so a later instance of this screen opens on the same page. AnimateIn
 * and AnimateOut slide the frame and the top and bottom bars for scene transitions, and Update
 * rotates the frames of one random framed button about once per period.
 */
using Hive;
using Hive.IO.StorageFiles;
using PolyArtbook.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using Tween;
using UnityEngine;
using UnityEngine.UI;

namespace PolyArtbook
{
	public class Gallery : SceneScreen, ISelfAnimatible
	{
		#region Constants

		/// <summary>
		/// Only used to work out cellsPerRow; VERTICAL_CELL_SIZE is the row height used to place
		/// cells and size the scroll content.
		/// </summary>
		private static int HORIZONTAL_CELL_SIZE = 480;
		private static int VERTICAL_CELL_SIZE = 570;
		public static Vector2 CELL_SIZE = new Vector2(470, 560);
		/// <summary>
		/// Seconds between frame rotations in Update.
		/// </summary>
		private static float ROTATION_PERIOD = 1.0f;

		#endregion

		#region Editor variables

		[Header("Banners")]
		[SerializeField] PageSelector _bannerPageSelector;
		[SerializeField] GridLayoutGroup _bannerLayoutGroup;
		[SerializeField] RectTransform _bannerRectTransform;
		[SerializeField] Banner[] _banners;

		[Header("Gallery")]
		[SerializeField] ScrollView _galleryScrollView;

		[Header("MyWorks")]
		[SerializeField] ScrollView _myWorksScrollView;
		[SerializeField] GridLayoutGroup _myWorksLayoutGroup;

		[Header("Buttons")]
		[SerializeField] SelectScaleButton _toGallery;
		[SerializeField] SelectScaleButton _toMyWorks;
		[SerializeField] ScaleButton _menuButton;

		[Header("Other")]
		[SerializeField] RectTransform _frame;
		[SerializeField] RectTransform _top;
		[SerializeField] RectTransform _bottom;

		[Header("Settings")]
		[SerializeField] float _pageSwitchTime = 0.25f;

		#endregion

		#region Variables

		List<PreviewButton> _buttons = new List<PreviewButton>();

		Vector3 _galleryDefaultPosition;
		Vector3 _myWorksDefaultPosition;

		/// <summary>
		/// -1 means not computed yet; cellsPerRow fills it on first read and never recomputes it.
		/// </summary>
		int _cellsPerRow = -1;

		/// <summary>
		/// Built on the first rotation from the buttons that have a frame at that moment; buttons
		/// added later are not included.
		/// </summary>
		List<PreviewButton> _buttonsToRotate;

		bool _rotate;
		float _period;

		#endregion

		#region Getters/setters

		static GalleryPage CurrentPage { get; set; }

		int cellsPerRow
		{ //Calculates how many cells per row should we have, depending on page width
			get
			{
				if (_cellsPerRow < 0)
				{
					// For example, a width of 1080 divided by 480 is 2.25, which truncates to 2
					// cells per row.
					_cellsPerRow = (int)(_bannerPageSelector.width / HORIZONTAL_CELL_SIZE);
				}
				return _cellsPerRow;
			}
		}

		#endregion

		#region Unity methods (and other same prefixed methods)

		protected override void Start()
		{
			base.Start();
			// The top bar is hidden before the scroll views are set up, because
			// SetScrollViewMetrics measures its top inset differently when this bar is inactive.
			_top.gameObject.SetActive(false);
			_menuButton.GetComponent<tk2dSprite>().SetSprite("MenuButton_black");
			AdsHelper.HideBanner();

			// cellsPerRow reads the banner page selector's width and caches it on first use, so
			// the selector is initialized before any grid setup.
			InitializeBannerScrollView();

			var galleryArtworks = GetArtworksForPage(MeshLibrary.Instance.Artworks, GalleryPage.Gallery);
			var myWorksArtworks = GetArtworksForPage(MeshLibrary.Instance.Artworks, GalleryPage.MyWorks);

			InitializeGalleryScrollView(_galleryScrollView, galleryArtworks);
			InitializeScrollView(_myWorksScrollView, myWorksArtworks);

			// MyWorks cells are placed by this layout group, while gallery cells are positioned by
			// hand in InitializeGalleryScrollView.
			_myWorksLayoutGroup.cellSize = CELL_SIZE;

			// Runs after the scroll views are sized, because SetScrollViewMetrics may change a
			// scroll view's offsetMax before its local position is captured here.
			InitializePages();

			if (Hive.iPhone.IsIPhoneX)
			{
				_toGallery.transform.Translate(0, 25, 0);
				_toMyWorks.transform.Translate(0, 25, 0);
			}

			_toGallery.OnPressed += (object sender, EventArgs args) => MovePages(GalleryPage.Gallery, _pageSwitchTime);
			_toMyWorks.OnPressed += (object sender, EventArgs args) => MovePages(GalleryPage.MyWorks, _pageSwitchTime);
			_menuButton.OnPressed += (object sender, EventArgs args) => OpenSettings();
			// Restores the remembered page; on first use the static property holds the enum
			// default, Gallery.
			MovePages(CurrentPage, _pageSwitchTime);

			Background.Instance.SetShadowScaleFactor(1);
			// The event is static, so OnDestroy removes this handler to stop it running on a
			// destroyed screen.
			Hive.InAppPurchases.InAppPurchases.SubscriptionsChanged += OnSubscriptionsChanged;
		}

		private void OnDestroy()
		{
			Hive.InAppPurchases.InAppPurchases.SubscriptionsChanged -= OnSubscriptionsChanged;
		}

		private void OnSubscriptionsChanged(Hive.InAppPurchases.InAppProduct[] products)
		{
			UpdateButtons();
		}

		private void ShowButtonsInCollection(List<PreviewButton> buttons, bool show)
		{
			foreach (var button in buttons)
			{
				button.gameObject.SetActive(show);
			}
		}

		private void InitializePages()
		{
			_galleryDefaultPosition = _galleryScrollView.transform.localPosition;
			_myWorksDefaultPosition = _galleryDefaultPosition;
			// MyWorks starts one screen width to the right of the gallery, at the same height.
			_myWorksDefaultPosition.x = Background.Instance.Width;
			_myWorksScrollView.transform.localPosition = _myWorksDefaultPosition;
		}

		float bannerWidth
		{
			get
			{
				float ratio = 1.755f;
				float currentRatio = (float)Screen.height / Screen.width;
				// For example, a 1080x2340 screen has a ratio of 2.17, which is at least 1.755, so
				// the width is 1080; a 1536x2048 screen has a ratio of 1.333, giving 1920 / 1.333
				// = 1440.
				return currentRatio >= ratio ? 1080 : (1920 / currentRatio);
			}
		}

		//-------------------- Banner -------------------- 

		void InitializeBannerScrollView()
		{
			Vector2 cellSize = new Vector2(bannerWidth, 400);
			_bannerLayoutGroup.cellSize = cellSize;
			_bannerRectTransform.sizeDelta = cellSize;
			// Premium players get two banner pages instead of three, and the first banner is
			// hidden.
			_bannerPageSelector.Init(bannerWidth, StorageFileSingleton<Player>.Instance.PremiumAccount ? 2 : 3);
			UpdateBannerScrollView();
		}

		void UpdateBannerScrollView()
		{
			// Rerun on each AnimateIn so that a premium change shows up; banner 0 is only ever
			// deactivated here, never reactivated.
			_bannerPageSelector.UpdatePage(bannerWidth, StorageFileSingleton<Player>.Instance.PremiumAccount ? 2 : 3);
			if (StorageFileSingleton<Player>.Instance.PremiumAccount)
			{
				_banners[0].gameObject.SetActive(false);
			}
		}

		//-------------------- Gallery -------------------- 
		//Artworks methods

		List<ArtworkData> GetArtworksForPage(ArtworkData[] artworks, GalleryPage page)
		{
			var pageArtworks = new List<ArtworkData>();
			foreach (var artwork in artworks)
			{
				// Loads saved state for every artwork on both calls. The gallery keeps all
				// artworks, while MyWorks needs state that exists, is marked edited, and belongs
				// to a non-bundle artwork.
				var meshData = Serializable<MeshStateData>.Load(artwork.Name);
				if (page == GalleryPage.Gallery || (meshData != null && meshData.Edited && page == GalleryPage.MyWorks && !artwork.IsBungle))
				{
					pageArtworks.Add(artwork);
				}
			}
			return pageArtworks;
		}

		void InitializeGalleryScrollView(ScrollView scrollView, List<ArtworkData> artworks)
		{
			var matrix = new GridMatrix(cellsPerRow, 2000);
			for (int i = 0; i < artworks.Count; i++)
			{
				matrix.AddElement(i, artworks[i].Big);
			}
			int rows = matrix.GetNumberOfRows();
			var artworkIndex = matrix.GetElementPosition(GetCurrentArtworkIndexFrom(artworks));
			// Passes the current artwork's grid row as a one-based row number.
			SetScrollViewMetrics(scrollView, rows, artworkIndex.y + 1);
			for (int i = 0; i < artworks.Count; i++)
			{
				var data = artworks[i];
				RectTransform button = null;
				// Bundle entries get a BundleFrame rather than a PreviewButton, so they are not in
				// _buttons and are never refreshed or rotated.
				if (data.IsBungle)
				{
					var bundleFrame = BundleFrame.Create(scrollView.content);
					bundleFrame.transform.localPosition = Vector3.back;
					button = bundleFrame.transform as RectTransform;
				}
				else
				{
					var artwork = PreviewButton.Create(scrollView.content);
					artwork.SetArtworkData(data, true);
					artwork.Postprocess(CELL_SIZE * (data.Big ? 2 : 1));
					artwork.transform.localPosition = Vector3.back;
					_buttons.Add(artwork);
					button = artwork.transform as RectTransform;
				}

				var position = matrix.GetElementPosition(i);
				float Width = Background.Instance.Width;
				float cellWidth = Width / cellsPerRow;
				var offset = data.Big ? new Vector2(cellWidth / 2.0f, -VERTICAL_CELL_SIZE / 2 - 5) : Vector2.zero; 
				// With a width of 1080 and 2 per row, cellWidth is 540 and x is pos.x*540 - 270,
				// which gives -270 and 270. With 3 rows, y is -pos.y*570 + 570, which gives 570, 0
				// and -570. Big items are shifted half a cell right and half a row down.
				button.anchoredPosition = new Vector2((position.x * cellWidth) - ((Width * cellsPerRow) - Width) / (cellsPerRow * 2), -position.y * VERTICAL_CELL_SIZE + VERTICAL_CELL_SIZE * (rows / 2.0f) - VERTICAL_CELL_SIZE / 2) + offset;
			}
		}

		void InitializeScrollView(ScrollView scrollView, List<ArtworkData> artworks)
		{
			SetScrollViewMetrics(scrollView, artworks);
			foreach (var data in artworks)
			{
				var button = PreviewButton.Create(scrollView.content);
				button.SetArtworkData(data, false);
				button.transform.localPosition = Vector3.back;
				button.Postprocess(CELL_SIZE);
				_buttons.Add(button);
			}
			// Pads the first row with placeholders; for example, 1 work with 2 per row adds 1
			// placeholder.
			for (int i = 0; i < cellsPerRow - artworks.Count; i++)
			{
				PreviewButton.CreatePlaceholder(scrollView.content);
			}
			if (artworks.Count == 0)
			{
				// The message is always parented to the MyWorks scroll view, whichever scroll view
				// was passed in.
				Instantiate(Resources.Load("Prefabs/Gallery/NoWorksMessage"), _myWorksScrollView.transform);
			}
		}

		void SetScrollViewMetrics(ScrollView scrollView, int numberOfRows, int currentRow)
		{
			float topOffset = _top.sizeDelta.y;
			if (!_top.gameObject.activeSelf)
			{
				topOffset = Hive.iPhone.IsIPhoneX ? 60 : 0;
				var rect = scrollView.transform as RectTransform;
				var oldOffset = rect.offsetMax;
				oldOffset.y = -topOffset;
				rect.offsetMax = oldOffset;
			}
			// The visible height is at least 1920 minus the top inset and the bottom bar.
			float height = Mathf.Max(1920, Background.Instance.Height) - topOffset - _bottom.sizeDelta.y;

			var referenceSize = Vector2.up * VERTICAL_CELL_SIZE;
			var viewportSize = referenceSize * numberOfRows;
			var currentRowPosition = referenceSize * currentRow;

			viewportSize = new Vector2(Mathf.Max(viewportSize.x, 0), Mathf.Max(viewportSize.y, 0));
			viewportSize.y = Mathf.Max(height, viewportSize.y); //If there's not enough rows to fill the whole scrolView - set it to default height which is screen height adjusted by top and bottom (which are semi-transparent textures with UI controls)
			scrollView.content.sizeDelta = viewportSize;
			// For example, with 4 rows the content height is 2280 (when the screen is shorter),
			// and currentRow 2 gives y = -1140 + 1140 = 0.
			scrollView.content.localPosition = (viewportSize / 2.0f * -1) + currentRowPosition; //Moving the matrix so it fits in the content window
		}

		int GetCurrentArtworkIndexFrom(List<ArtworkData> artworks)
		{
			// If no artwork matches, Find gives null and IndexOf gives -1, which is clamped to 0,
			// so the first artwork is used.
			return Mathf.Max(artworks.IndexOf(artworks.Find((data) => data.Name == StorageFileSingleton<Player>.Instance.CurrentArtwork)), 0);
		}

		void SetScrollViewMetrics(ScrollView scrollView, List<ArtworkData> artworks)
		{
			// For example, index 5 with 2 per row gives row 5/2+1 = 3; 5 artworks give 2 full rows
			// plus 1 partial row, so 3 rows.
			int row = Math.Max(GetCurrentArtworkIndexFrom(artworks), 0) / cellsPerRow + 1;
			int rows = artworks.Count / cellsPerRow + (artworks.Count % cellsPerRow > 0 ? 1 : 0); //gets number of rows
			SetScrollViewMetrics(scrollView, rows, row);
		}

		//Pages

		void MovePages(GalleryPage to, float time)
		{
			Vector3 move = new Vector3();
			// Stored before tweening so that AnimateIn and AnimateOut see the new page.
			CurrentPage = to;
			switch (to)
			{
				case GalleryPage.Gallery:
					move = Vector3.zero;
					break;
				case GalleryPage.MyWorks:
					// Both views shift left by one width, which brings MyWorks from x = width to x
					// = 0.
					move = Vector3.left * Background.Instance.Width;
					break;
			}

			// Stopping running tweens first keeps rapid presses from sending two conflicting
			// moves.
			_galleryScrollView.transform.StopAllTweens();
			_galleryScrollView.transform.RunTween(new PositionTo(_galleryDefaultPosition + move, time));

			_myWorksScrollView.transform.StopAllTweens();
			_myWorksScrollView.transform.RunTween(new PositionTo(_myWorksDefaultPosition + move, time));

			_toGallery.Selected = CurrentPage == GalleryPage.Gallery;
			_toMyWorks.Selected = CurrentPage == GalleryPage.MyWorks;
		}

		void OpenSettings()
		{
			// Hides this scene and then opens Settings; when Settings calls back, this scene is
			// shown again with the in transition.
			Hive.SceneManager.Instance.HideScene(this, new Hive.SelfAnimatibleOutTransition(this.gameObject.scene, (gallery) =>
			{
				Settings.Show((scene) => Hive.SceneManager.Instance.ShowScene(this, new Hive.SelfAnimatibleInTransition(this.gameObject.scene.name)));
			}));
		}

		//-------------------- Common --------------------	

		public void UpdateButtons()
		{
			foreach (var button in _buttons)
			{
				button.UpdateData();
			}
		}

		private void Update()
		{
			// Roughly every ROTATION_PERIOD seconds, one rotation is flagged and the timer resets.
			if (_period >= ROTATION_PERIOD)
			{
				_rotate = true;
				_period = 0;
			}
			else
			{
				_period += Time.deltaTime;
			}

			if (_rotate)
			{
				if (_buttonsToRotate == null)
				{
					_buttonsToRotate = new List<PreviewButton>();
					foreach (var button in _buttons)
					{
						if (button.HasFrame)
						{
							_buttonsToRotate.Add(button);
						}
					}
				}

				// When no button has a frame, the list stays empty and nothing rotates.
				if (_buttonsToRotate != null && _buttonsToRotate.Count > 0)
				{
					_buttonsToRotate[Help.Random.Next(0, _buttonsToRotate.Count)].RotateFrames(false);
				}
				_rotate = false;
			}

			// Pressing A runs the same bar slide that AnimateIn starts.
			if (Input.GetKeyDown(KeyCode.A))
			{
				StartCoroutine(MoveBanners());
			}
		}

        public void AnimateIn(Action onCompleted)
        {
			// The frame starts one screen width to the left and eases to zero over 0.5 seconds.
			_frame.anchoredPosition = Vector2.left * Background.Instance.Width;
			_galleryScrollView.gameObject.SetActive(true);
			// MyWorks stays hidden during the slide unless it is the current page; the completion
			// callback activates it before onCompleted runs.
			_myWorksScrollView.gameObject.SetActive(CurrentPage == GalleryPage.MyWorks);
			// Zero duration so the pages are already in place when the frame slides in.
			MovePages(CurrentPage, 0);
			_frame.transform.RunTween(Tween.Tween.Sequence(
				Tween.Tween.EaseExponentialOut(Tween.Tween.PositionTo(Vector3.zero, 0.5f)),
				Tween.Tween.Invoke(() =>
				{
					_myWorksScrollView.gameObject.SetActive(true);
					onCompleted();
				})));
			UpdateBannerScrollView();
			Background.Instance.StartCoroutine(MoveBanners());
		}

		IEnumerator MoveBanners()
        {
			// Waits one frame before tweening the bars.
			yield return null;
			// Moves the top bar down 400 and the bottom bar up 240; AnimateOut moves them back by
			// the same amounts, because PositionBy offsets add up with each call.
			_top.RunTween(Tween.Tween.EaseExponentialOut(Tween.Tween.PositionBy(Vector3.down * 400, 0.5f)));
			_bottom.RunTween(Tween.Tween.EaseExponentialOut(Tween.Tween.PositionBy(Vector3.up * 240, 0.5f)));
		}

		public void AnimateOut(Action onCompleted)
		{
			// Only the current page's scroll view stays visible while the frame slides out.
			_galleryScrollView.gameObject.SetActive(CurrentPage == GalleryPage.Gallery);
			// The frame takes 1 second to leave while the bars take 0.5 seconds; onCompleted runs
			// only once the frame has finished.
			_frame.transform.RunTween(Tween.Tween.Sequence(
				Tween.Tween.EaseExponentialIn(Tween.Tween.PositionTo(Vector2.right * Background.Instance.Width, 1.0f)),
				Tween.Tween.Invoke(onCompleted)));
			_top.RunTween(Tween.Tween.EaseExponentialIn(Tween.Tween.PositionBy(Vector3.up * 400, 0.5f)));
			_bottom.RunTween(Tween.Tween.EaseExponentialIn(Tween.Tween.PositionBy(Vector3.down * 240, 0.5f)));
		}

		#endregion

		public enum GalleryPage
		{
			Gallery,
			MyWorks
		}
	}
}
