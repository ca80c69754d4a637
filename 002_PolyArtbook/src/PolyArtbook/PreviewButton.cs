/*
 * A gallery tile that shows one artwork's preview, works out which lock applies to it, and on
 * press runs the matching unlock flow before opening painting. SetArtworkData must run first. It
 * loads the saved mesh state into _data, sizes the tile, applies painting progress, and adds
 * frames when the picture is finished. UpdateData then sets the labels. TrySwitchToGameplay reads
 * those label states as its lock flags. Every successful unlock writes to _data.MeshStateData and
 * saves before Gameplay.Switch receives the same _data.
 */
namespace PolyArtbook {
  using UnityEngine;
  using UnityEngine.EventSystems;
  using System;

  using PolyArtbook.Serialization;

  using Hive.IO.StorageFiles;

  using Analytics = PolyArtbook.Tools.Analytics;
  using Tween;


  public class PreviewButton : UIBehaviour {

    [SerializeField]
    private Puzzle _puzzle;

    [SerializeField]
    private Button _button;

    [SerializeField]
    private LineRenderer _frame0;

    [SerializeField]
    private LineRenderer _frame1;

    [SerializeField]
    private GameObject _labelRoot;

    [SerializeField]
    private tk2dSprite _premiumLabel;

    [SerializeField]
    private VideoLabel _videoLabel;

    [SerializeField]
    private tk2dSprite _socialLinkLabel;

    /// <summary>
    /// Stays 0 until CreateFrame runs; it is the duration of an idle rotation step.
    /// </summary>
    private float _rotationTime = 0f;

    /// <summary>
    /// The label's active state doubles as the premium lock flag that TrySwitchToGameplay checks
    /// first.
    /// </summary>
    private bool PremiumImage {
      get {
        return _premiumLabel.gameObject.activeSelf;
      }
      set {
        _premiumLabel.gameObject.SetActive(value);
      }
    }

    private bool SocialLinkImage {
      get {
        return _socialLinkLabel.gameObject.activeSelf;
      }
      set {
        _socialLinkLabel.gameObject.SetActive(value);
      }
    }

    private Gameplay.Data _data = new Gameplay.Data();

    private ArtworkData _artworkData;

    /// <summary>
    /// Starting at 1 means an idle rotation before any frame exists turns a full 360 degrees.
    /// </summary>
    private int _numberOfCorners = 1;

    /// <summary>
    /// Unity's object bool check is false when either reference is unassigned or destroyed.
    /// </summary>
    public bool HasFrame {
      get {
        return _frame0 && _frame1;
      }
    }

    protected override void Awake() {
      _button.OnPressed += delegate(object sender, EventArgs args)
      {
        TrySwitchToGameplay();
      };
    }

    private void TrySwitchToGameplay() {
      // Locks are tried in a fixed order: premium, then social link, then video count; an unlocked
      // tile opens directly.
      if (PremiumImage) {
        if (AdsHelper.HasRewardedVideo)
        {
          OpenPremiumContentDialog.Show(_data, (sender, result) =>
          {
            switch (result)
            {
              case OpenPremiumContentDialog.RES_SHOW_VIDEO:
              {
                // A picture that was never opened has no saved state, so one is created before it
                // is marked unlocked.
                if (_data.MeshStateData == null)
                {
                  _data.MeshStateData = MeshStateData.Create(_data.ArtworkData);
                }

                // Unlocked clears both the premium and the social-link label the next time
                // UpdateData runs.
                _data.MeshStateData.Unlocked = true;
                _data.Save();

                SwitchToGameplay();
                break;
              }

              // This path opens painting without setting Unlocked, so the saved lock stays as it
              // was.
              case OpenPremiumContentDialog.RES_SHOW_SUBSCRIPTION_DIALOG:
              {
                SwitchToGameplay();
                break;
              }
            }
          });
        }
        else
        {
          // Only the three subscription results open painting; any other result leaves the tile
          // closed.
          SubscribeDialog.Show(SubscribeDialog.Type.Default, (sender, result) =>
          {
            switch (result)
            {
              case "WEEK_SUBSCRIPTION":
              case "MONTH_SUBSCRIPTION":
              case "YEAR_SUBSCRIPTION":
              {
                SwitchToGameplay();
                break;
              }
            }
          });
        }
      } else if (SocialLinkImage) {
        SocialDialog.Show(_data.ArtworkData.SocialLink, (dialog, result) =>
        {
          // Any result other than "POSITIVE" leaves the lock in place.
          if (result == SocialDialog.RES_POSITIVE)
          {
            if (_data.MeshStateData == null)
            {
              _data.MeshStateData = MeshStateData.Create(_data.ArtworkData);
            }

            _data.MeshStateData.Unlocked = true;
            _data.Save();

            SwitchToGameplay();
          }
        });
      } else if (_videoLabel.Locked) {
        if (AdsHelper.HasRewardedVideo)
        {
          AdsHelper.ShowRewaredVideo("Gallery", (result) =>
          {
            if (result)
            {
              var meshStateData = _data.MeshStateData;
              var artworkData = _data.ArtworkData;

              if (meshStateData == null)
              {
                meshStateData = MeshStateData.Create(artworkData);
                _data.MeshStateData = meshStateData;
              }

              // One watched video removes one from the count. For example, with Locked at 3, one
              // video leaves 2, the badge reads 1/3 and the tile stays shut; painting opens only
              // at 0.
              meshStateData.Locked--;
              _videoLabel.SetCounter(meshStateData.Locked, artworkData.Locked);

              _data.Save();

              if (!_videoLabel.Locked)
              {
                SwitchToGameplay();
              }
              Analytics.AdsIsWatch(artworkData.Name);
            }
          });
        }
        else
        {
          RewardedVideoIsNotAvailable();
        }
      } else {
        SwitchToGameplay();
      }
    }

    private void RewardedVideoIsNotAvailable() {
      var meassage = new MessageDialog.Data()
      {
        message = SmartLocalization.LanguageManager.Instance.GetTextValue("Common.VideoIsNotAvailable"),
        okButtonText = SmartLocalization.LanguageManager.Instance.GetTextValue("Common.OK"),
        okButtonOnly = true
      };
      MessageDialog.Show(meassage);
    }

    private void SwitchToGameplay() {
      // A press spins the frames one full turn over 1 second.
      RotateFrames(true);
      Player.Instance.CurrentArtwork = _data.ArtworkData.Name;
      Gameplay.Switch(gameObject.scene, _data);
    }

    public void SetArtworkData(ArtworkData artwork, bool gallery) {
      var meshStateData = MeshStateData.Load(artwork.Name);

      _data.ArtworkData = artwork;
      _data.MeshStateData = meshStateData;

      name = artwork.Name;

      _puzzle.Mesh = artwork.Mesh;
      (transform as RectTransform).sizeDelta = Gallery.CELL_SIZE * (artwork.Big ? 2 : 1);
      (_button.Collider as CircleCollider2D).radius = artwork.Big ? 450 : 225;

      if (meshStateData != null) {
        // The state is validated against the current mesh before its progress is applied.
        meshStateData.Validate(artwork.Mesh);
        _puzzle.ApplyProgress(meshStateData.Progress);
        if (_puzzle.IsFullyPainted) {
          // Radius 480 is used only for big artworks in the gallery; every other case uses 200.
          CreateFrame((artwork.Big && gallery) ? 480 : 200);
        }
      }

      UpdateData();
    }

    public void UpdateData() {
      var meshStateData = _data.MeshStateData;
      var artworkData = _data.ArtworkData;

      if (artworkData != null)
      {
        if (!Player.Instance.PremiumAccount)
        {
          if (meshStateData != null)
          {
            _videoLabel.SetCounter(meshStateData.Locked, artworkData.Locked);
          }
          else
          {
            _videoLabel.SetCounter(artworkData.Locked, artworkData.Locked);
          }
        }
        else
        {
          // Premium accounts get a zero count, which hides the badge and clears Locked; the
          // social-link label is not affected by the account.
          _videoLabel.SetCounter(0, 0);
        }

        PremiumImage = (artworkData.Type == ArtworkType.Premium &&
          !Player.Instance.PremiumAccount &&
          (meshStateData == null || !meshStateData.Unlocked));

        var linkIsNotEmpty = !string.IsNullOrEmpty(artworkData.SocialLink);
        SocialLinkImage = linkIsNotEmpty && (meshStateData == null || !meshStateData.Unlocked);

        // The label root is shown when any of the three locks applies.
        _labelRoot.SetActive(PremiumImage || SocialLinkImage || _videoLabel.Locked);
      }
    }

    public void Postprocess(Vector2 sizeDelta) {
      // Shrinks both axes by 100; for example, (400, 400) becomes (300, 300).
      _puzzle.Postprocess(sizeDelta - (Vector2.one * 100), null);
    }

    public static PreviewButton Create(Transform parent) {
      return Instantiate(Resources.Load<PreviewButton>("Prefabs/Gallery/PreviewButton"), parent);
    }

    public static RectTransform CreatePlaceholder(Transform parent) {
      var placeholder = new GameObject("placeHolder").AddComponent<RectTransform>();
      placeholder.SetParent(parent);
      return placeholder;
    }

    public void CreateFrame(float radius) {
      // Both frames get the same polygon. _frame0 is turned by half a corner step, for example 30
      // degrees for 6 corners, so the two outlines interleave.
      _numberOfCorners = Help.Random.Next(4, 13);
      CreateFramePolygon(_frame0, radius, _numberOfCorners);
      CreateFramePolygon(_frame1, radius, _numberOfCorners);
      _frame0.transform.Rotate(0f, 0f, ((360f / _numberOfCorners)/2));
      _rotationTime = Help.Random.Next(2, 4);
    }

    private void CreateFramePolygon(LineRenderer frame, float radius, int numberOfCorners) {
      // One extra point repeats the first one (angle 2π) to close the outline. For 4 corners at
      // radius 200 the points are (200,0), (0,200), (-200,0), (0,-200), (200,0).
      Vector3[] points = new Vector3[numberOfCorners + 1];
      float angle = Mathf.PI * 2 / numberOfCorners;
      for (int i = 0; i <= numberOfCorners; i++){
          points[i].x = Mathf.Cos(i * angle) * radius;
          points[i].y = Mathf.Sin(i * angle) * radius;
          points[i].z = 0;
      }
      frame.positionCount = numberOfCorners + 1;
      frame.SetPositions(points);
    }

    public void RotateFrames(bool pressed = false) {
      if (!_frame0 || !_frame1) {
        return;
      }
      // An idle step turns by one corner angle, so the symmetric polygon ends looking the same;
      // the two frames turn in opposite directions.
      var offset = Vector3.forward * 360 / (pressed ? 1 : _numberOfCorners);
      var time = pressed ? 1 : _rotationTime;

      _frame0.transform.RunTween(new RotationBy(offset, time, Space.Self));
      _frame1.transform.RunTween(new RotationBy(-offset, time, Space.Self));
    }

  }

}
