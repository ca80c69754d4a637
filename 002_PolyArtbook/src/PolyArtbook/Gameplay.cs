/*
 * Runs one puzzle session. OnLoaded unpacks a Data payload, creates mesh state if none exists, and
 * hands the mesh and saved progress to Puzzle. It then queues every unpainted polygon and deals
 * them onto the Belt. A polygon dragged off the belt follows the finger, and it is placed once it
 * comes within DROP_RADIUS of its own incenter in the puzzle, after which the belt is refilled
 * from the queue. Finishing the puzzle leads through an interstitial or rate-us dialog to
 * ResultScreen. Progress is saved when the app pauses and when the player goes back to the
 * gallery.
 */
using System;
using System.Collections.Generic;
using Hive;
using Hive.IO.StorageFiles;
using Hive.PellaVik;
using PolyArtbook.Serialization;
using PolyArtbook.Tools;
using SmartLocalization;
using Tween;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;
using Button = PolyArtbook.Button;
using Color = UnityEngine.Color;
using Font = UnityEngine.Font;
using Rect = UnityEngine.Rect;
using Space = UnityEngine.Space;
using SceneManager = Hive.SceneManager;

namespace PolyArtbook
{
	[RequireComponent(typeof(NumbersFontManager))]
	public class Gameplay : SceneScreen, ISelfAnimatible
	{
		/// <summary>
		/// Scene payload passed through Switch into OnLoaded. MeshStateData may arrive null and is
		/// then created from ArtworkData.
		/// </summary>
		public struct Data
		{
			public ArtworkData ArtworkData;
			public MeshStateData MeshStateData;
			public bool Tutorial;

			/// <summary>
			/// Tutorial sessions and sessions without artwork are never written; otherwise the
			/// state is stored under the artwork's name.
			/// </summary>
			public void Save()
			{
				if (ArtworkData != null && !Tutorial)
				{
					MeshStateData.Save(ArtworkData.Name);
				}
			}
		}

		/// <summary>
		/// Largest 2D world distance between a dragged polygon and its target incenter that still
		/// counts as a drop.
		/// </summary>
		private const float DROP_RADIUS = 20f;

		public static readonly Vector2 PUZZLE_REF_SIZE = new Vector2(900f, 900f);

		[Header("Level")]
		public Puzzle Puzzle;

		public Belt Belt;
		public Button BackButton;
		public RectTransform Frame;
		public TransformGestureTarget PuzzleGestureTarget;

		public tk2dSprite FlashSprite;

		/// <summary>
		/// MeshStateData is a reference type, so progress and history changes made through this
		/// struct are shared with every copy GetData returns.
		/// </summary>
		private Data _data;
		/// <summary>
		/// Kept as a field so the same delegate instance can be removed from Pause in OnDestroy.
		/// </summary>
		private Action _save;

		private NumbersFontManager _fontManager;

		private PolygonData[] _polygonsData;
		/// <summary>
		/// Unpainted polygons that are not yet on the belt; CreateBeltPolygon removes entries as it
		/// deals them.
		/// </summary>
		private readonly List<PolygonData> _polygonsQueue = new List<PolygonData>();

		private Polygon _activePolygon;
		private Vector2 _screenPolygonDragZero;
		private Vector3 _startedPolygonDragPos;

		public Data GetData()
		{
			return _data;
		}

		public event Action OnPolygonPlaced;

        
#region General.

		protected override void Start()
		{
			base.Start();

			AdsHelper.ShowBanner();
			BackButton.OnPressed += OnBackButtonPressed;
		}

		private void OnDestroy()
		{
			if (HiveFoundation.Instance)
			{
				HiveFoundation.Instance.Pause -= _save;
			}
		}
		public override void OnLoaded(object data)
		{
			base.OnLoaded(data);

			_data = (Data)data;

            // Done before the mesh check, so even an artwork without a mesh gets state to save.
            if (_data.MeshStateData == null)
            {
	            _data.MeshStateData = MeshStateData.Create(_data.ArtworkData);
            }

            _fontManager = gameObject.GetComponent<NumbersFontManager>();

            var mesh = _data.ArtworkData.Mesh;
			// With no mesh, the method stops here: no belt, no pause hook, no back button and no
			// tutorial.
			if (mesh == null)
			{
				return;
			}

			var meshState = _data.MeshStateData;
			meshState.Edited = true;
			Puzzle.Mesh = mesh;
			Puzzle.ApplyProgress(meshState.Progress);
			// RefreshPolygonsQueue reads _polygonsData, which is set only through the
			// ApplyPolygonsData callback handed to Postprocess.
			Puzzle.Postprocess(PUZZLE_REF_SIZE, ApplyPolygonsData, _fontManager);
			RefreshPolygonsQueue();
			FillBelt();
			_save = _data.Save;
			HiveFoundation.Instance.Pause += _save;

			// A puzzle that is already complete opens the result screen as non-victory, so there
			// is no flash, no ad and no FinishedCount increment, and Retry stays visible.
			if (Puzzle.IsFullyPainted)
			{
			    ShowResultScreen(false);
			}
			else if (_data.Tutorial || !StorageFileSingleton<Player>.Instance.TutorialIsShown)
			{
			    transform.RunTween(new Sequence(new Delay(1.5f), new InvokeAction(() =>
			    {
                    Tutorial.Show(this, () =>
			        {
			            // In tutorial mode, closing the tutorial sends the player straight back to
			            // the gallery.
			            if (_data.Tutorial)
			            {
			                OnBackButtonPressed(this, null);
			            }

			            StorageFileSingleton<Player>.Instance.TutorialIsShown = true;
					});
			    })));
			}

			if (!Puzzle.IsFullyPainted)
			{
				ShowBackButton(2.0f);
			}

			Analytics.FailPictureResult(_data.ArtworkData);
		}

		/// <summary>
		/// Progress[i] corresponds to _polygonsData[i], and a value of 0 or less means unpainted.
		/// For example, Progress {1,0,0} queues polygons 1 and 2.
		/// </summary>
		private void RefreshPolygonsQueue()
		{
			_polygonsQueue.Clear();
			for (var i = 0; i < _data.MeshStateData.Progress.Length; ++i)
			{
				if (_data.MeshStateData.Progress[i] <= 0)
				{
					_polygonsQueue.Add(_polygonsData[i]);
				}
			}
		}

		[ContextMenu("Flash!")]
		private void Flash()
		{
			// Stops any running flash first, so repeated calls restart the animation from
			// transparent.
			FlashSprite.StopAllTweens();
			FlashSprite.color = Palette.Transparent;
			FlashSprite.transform.localScale = new Vector3(3f, 3f, 1f);
			FlashSprite.gameObject.SetActive(true);
			FlashSprite.RunTween(new Sequence(new Delay(0.2f),
				new EaseExponentialOut(new OpacityTo(0.9f, 0.2f)),
				new EaseSinOut(new OpacityTo(0, 0.7f)),
				new InvokeAction(() =>
				{
					FlashSprite.gameObject.SetActive(false);
				})));
		}
#endregion

#region Belt.
		/// <summary>
		/// Used by replay. It clears history and all progress, then rebuilds the queue and redeals
		/// the belt from scratch.
		/// </summary>
		private void ClearProgress()
		{
			_data.MeshStateData.History.Clear();

			var progress = _data.MeshStateData.Progress;
			var length = progress.Length;

			for (var i = 0; i < length; ++i)
			{
				progress[i] = 0;
			}
			Puzzle.ApplyProgress(progress);

			RefreshPolygonsQueue();
			Belt.Clear();
			FillBelt();
		}

		private void ApplyPolygonsData(PolygonData[] data)
		{
			_polygonsData = data;
		}

		/// <summary>
		/// Returns false when the queue is empty or the belt already holds 10 polygons, which ends
		/// FillBelt's loop. For example, with 5 queued and 7 on the belt, FillBelt adds 3 and
		/// leaves 2 in the queue.
		/// </summary>
		private bool CreateBeltPolygon()
		{
			if (_polygonsQueue.Count == 0 || Belt.Count >= 10)
			{
				return false;
			}

			var idx = 0;
			if (_polygonsQueue.Count > 1)
			{
				idx = Help.Random.Next(_polygonsQueue.Count);
			}

			var polygon = Belt.AddPolygon(_polygonsQueue[idx], _fontManager);
			polygon.Gesture.StateChanged += OnPolygonDragged;

			_polygonsQueue.RemoveAt(idx);

			return true;
		}

		private void FillBelt()
		{
			while (CreateBeltPolygon()) { }
		}

		private void OnPolygonDragged(object sender, GestureStateChangeEventArgs e)
		{
			switch (e.State)
			{
				case Gesture.GestureState.Began:
					_activePolygon = ((Gesture) sender).gameObject.GetComponent<Polygon>();
					_screenPolygonDragZero = _activePolygon.Gesture.ScreenPosition;

					var polygonPos = _activePolygon.transform.position;

					// Drag origin, raised 250 on y and shifted -5 on z. Changed sets the position
					// to this base plus ScreenToWorldPoint of the finger's screen delta, and the
					// ScreenCoords.min subtraction pairs with that conversion.
					_startedPolygonDragPos = polygonPos.Translate(0f, 250f, -5f) - (Vector3)Game.Instance.ScreenCoords.min;

					// Unbinding lets the drag move the polygon freely. Copying the puzzle's scale
					// makes its size match its slot.
					_activePolygon.BindPosition = false;
					_activePolygon.transform.localScale = Puzzle.transform.localScale;

					break;
				case Gesture.GestureState.Changed:
					_activePolygon.transform.position = _startedPolygonDragPos + Game.Instance.WorldCamera.ScreenToWorldPoint(_activePolygon.Gesture.ScreenPosition - _screenPolygonDragZero);
					// Checked on every move, so a polygon is placed as soon as it is close enough,
					// without waiting for release.
					CheckActivePolygonInsertion();
					break;
				case Gesture.GestureState.Ended:
				case Gesture.GestureState.Failed:
				case Gesture.GestureState.Cancelled:
					// Null here when the polygon was already placed during Changed.
					if (_activePolygon != null)
					{
						_activePolygon.BindPosition = true;

						var inserted = CheckActivePolygonInsertion();

						// A missed drop keeps _activePolygon set and rebinds the polygon, then
						// plays error feedback.
						if (!inserted)
						{
							HapticFeedback.DoHaptic(HapticFeedback.NotificationType.Error);
							SoundManager.Instance.PlaySfx("Audio/SFX/wrong");
						}
						else
						{
							_activePolygon = null;
						}
					}

					// Completion is checked at every drag end, including failed drops.
					if (Puzzle.IsFullyPainted)
					{
						Flash();
						SoundManager.Instance.PlaySfx("Audio/SFX/ready");
						Analytics.ComlitedPictureResult(_data.ArtworkData);
						ShowResultScreen(true);
						StorageFileSingleton<Player>.Instance.FinishedCount++;
					}

					break;
			}
		}

		private bool CheckActivePolygonInsertion()
		{
			if (_activePolygon == null)
			{
				return false;
			}

			// Compares only x and y against the incenter of the puzzle polygon with the same Idx.
			var polyWorldPos = Puzzle.GetWorldIncenter(_activePolygon.Idx);
			var dist = Vector2.Distance(_activePolygon.transform.position, polyWorldPos);
			if (dist > DROP_RADIUS)
			{
				return false;
			}
			Belt.RemovePolygon(_activePolygon);
			Puzzle.FillPolygon(_activePolygon.Idx);
			PolygonGlare.Create(Puzzle.transform, _activePolygon, polyWorldPos);
			// The wave plays on the final piece, and otherwise on roughly one drop in four.
			if (Puzzle.IsFullyPainted || Help.Random.Next(4) == 0)
			{
				Puzzle.InvokeWave(_activePolygon.Idx);
			}
			HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Light);
			_data.MeshStateData.History.Add(_activePolygon.Idx - 1);

			var go = _activePolygon.gameObject;
			// Cleared before Destroy and FillBelt so the following drag-end handling sees no
			// active polygon.
			_activePolygon = null;
			Destroy(go);
			FillBelt();

			if (OnPolygonPlaced != null)
			{
				OnPolygonPlaced();
			}

			SoundManager.Instance.PlaySfx(SFX.PolyFuse);

			return true;
		}
#endregion

		private void ResetPose()
		{
			Puzzle.transform.RunTween(new EaseSinOut(new Union(
				new PositionTo(Vector3.zero, 0.25f, Space.Self, Tween.Axes.XY),
				new ScaleTo(Vector3.one, 0.25f, Tween.Axes.XY))));
		}

		/// <summary>
		/// Disables puzzle gestures so the picture can't be moved behind the result screen. The
		/// victory path shows either an interstitial or, after 2s, the rate-us dialog before the
		/// result.
		/// </summary>
		private void ShowResultScreen(bool victory)
		{
			PuzzleGestureTarget.Collider.enabled = false;
			ResetPose();
			if (!victory)
			{
				ShowResult(false);
                return;
			}

			if(!NeedShowRateUsDialog())
			{
                AdsHelper.ShowInterstitial("PaintIsCompleted", 0f, result => ShowResult(true));
			}
            else
            {
	            transform.RunTween(new Sequence(new Delay(2f), new InvokeAction(() => {
		            RateUsDialog.Show((sender, s) => ShowResult(true));
	            })));
            }
		}

		/// <summary>
		/// The counter restarts when the product version changes and increments on each call. It
		/// returns true on counts 1, 4, 7, 10 and 15; after a version change the first completion
		/// counts 1 and asks, and the second counts 2 and doesn't.
		/// </summary>
		private bool NeedShowRateUsDialog()
		{
			if (StorageFileSingleton<Player>.Instance.GameIsRated) return false;
			if (StorageFileSingleton<Player>.Instance.RateUsAppVersion !=
			    AppProfile.Instance.ProductVersion)
			{
				StorageFileSingleton<Player>.Instance.RateUsAppVersion = AppProfile.Instance.ProductVersion;
				StorageFileSingleton<Player>.Instance.RateUsCounter = 0;
			}
            var rateUsCounter = ++StorageFileSingleton<Player>.Instance.RateUsCounter;
		    return rateUsCounter == 1 || rateUsCounter == 4 || rateUsCounter == 7 || rateUsCounter == 10 || rateUsCounter == 15;
		}

		private void ShowResult(bool victory)
		{
			HideBackButton();
			ResultScreen.Show(
				result =>
				{
					// Only EXIT and REPLAY are handled; any other result string leaves the scene
					// as it is.
					switch (result)
					{
                        case ResultScreen.RES_EXIT:
							OnBackButtonPressed(this, null);
							break;
						case ResultScreen.RES_REPLAY:
							ClearProgress();
							PuzzleGestureTarget.Collider.enabled = true;
							ShowBackButton(2.0f);
							break;
					}
				},
				victory,
				this);
		}

		/// <summary>
		/// Slides the button to its local origin; HideBackButton parks it at x = -300.
		/// </summary>
		private void ShowBackButton(float delay = 0f)
		{
			BackButton.gameObject.SetActive(true);
			BackButton.transform.RunTween(new Sequence(
				new Delay(delay),
				new EaseExponentialOut(new PositionTo(0f, 0f, 0f, 0.6f, Space.Self, Tween.Axes.XY))));
		}

		private void HideBackButton(bool immediate = false)
		{
            if(immediate)
            {
                BackButton.transform.localPosition = new Vector3(-300f, 0f, 0f);
                BackButton.gameObject.SetActive(false);
            }
            else
            {
                BackButton.transform.RunTween(new Sequence(
				    new EaseExponentialIn(new PositionTo(-300f, 0f, 0f, 0.6f, Space.Self, Tween.Axes.XY)),
				    new InvokeAction(() => BackButton.gameObject.SetActive(false))));
            }
		}

		/// <summary>
		/// Saves before switching so the Gallery scene is entered with progress stored.
		/// </summary>
		private void OnBackButtonPressed(object sender, EventArgs e)
		{
			ResetPose();
			_data.Save();
			SceneManager.Instance.SwitchScene(
				new SelfAnimatibleOutTransition(gameObject.scene),
				new SelfAnimatibleInTransition("Gallery"),
				SceneManager.TransitionType.SameTime);
		}

		public void AnimateIn(Action onCompleted)
		{
            HideBackButton(true);
            
			// Starts one background width to the left and slides to the origin, calling
			// onCompleted at the end.
			Frame.anchoredPosition = Vector2.left * Background.Instance.Width;
			Frame.transform.RunTween(new Sequence(
				new EaseExponentialOut(new PositionTo(Vector3.zero, 0.5f, Space.Self, Tween.Axes.XY)),
				new InvokeAction(onCompleted)));
		}

		/// <summary>
		/// onCompleted is tied only to the frame tween; the belt slides out over the same 0.5s
		/// alongside it.
		/// </summary>
		public void AnimateOut(Action onCompleted)
		{
            Frame.transform.RunTween(new Sequence(
				new EaseExponentialIn(new PositionTo(Vector2.right * Background.Instance.Width, 0.5f, Space.Self, Tween.Axes.XY)),
                new InvokeAction(onCompleted)));

            Belt.transform.RunTween(new Sequence(
				new EaseExponentialIn(new PositionTo(Vector2.right * Background.Instance.Width, 0.5f, Space.Self, Tween.Axes.XY))));
		}

		/// <summary>
		/// Entry point from other scenes: the data reaches OnLoaded of the "Gameplay" scene.
		/// </summary>
		public static void Switch(Scene from, Data data)
		{
			SceneManager.Instance.SwitchScene(
				new SelfAnimatibleOutTransition(from),
				new SelfAnimatibleInTransition("Gameplay", data),
				SceneManager.TransitionType.SameTime);
		}
	}
}
