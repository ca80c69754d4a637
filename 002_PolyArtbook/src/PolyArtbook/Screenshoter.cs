/*
 * Renders the attached RectTransform's area through its own camera into a square render texture.
 * For non-premium players it stamps watermarks, then copies the result into a Texture2D. Both
 * textures are created on the first Take and reused, so each call overwrites the texture returned
 * earlier.
 */
using UnityEngine;

using PolyArtbook.Serialization;
using Hive.IO.StorageFiles;

namespace PolyArtbook {
  [RequireComponent(typeof(RectTransform))]
  public class Screenshoter : MonoBehaviour {
    [SerializeField]
    public Material _watermark;

    [SerializeField]
    private Camera _camera;
    private Texture2D _texture;
    private RenderTexture _renderTex;

    private void Start() {
      // The instance keeps SetVector calls from changing the shared material asset.
      _watermark = Instantiate(_watermark);
    }

    public Texture2D Take() {
      if (_renderTex == null) {
        var rect = GetComponent<RectTransform>().rect;
        _renderTex = new RenderTexture(1080, 1080, 24, RenderTextureFormat.ARGB32);
        _renderTex.antiAliasing = 4;
        _renderTex.useMipMap = false;
        // Half the rect's world height, so the rect fills the camera vertically.
        _camera.orthographicSize = transform.localToWorldMatrix.MultiplyVector(rect.size).y * 0.5f;
        _camera.targetTexture = _renderTex;
      }

      _camera.enabled = true;

      // ReadPixels reads from the active render texture; the previous one is restored afterwards.
      var lastRTT = RenderTexture.active;
        RenderTexture.active = _renderTex;
        _camera.Render();

        var textureRect = new Rect(0, 0, _renderTex.width, _renderTex.width);

        if (!Player.Instance.PremiumAccount)
        {
          var scale = 1;
          var markRect = new Vector4(0.7f, 0.05f * scale + textureRect.y / _renderTex.height, 0.25f, 0.09f * scale);
          _watermark.SetVector("_MarkRect", markRect);

          var mark2Rect = new Vector4(0.05f, 0.05f * scale + textureRect.y / _renderTex.height, 0.25f, 0.09f * scale);
          _watermark.SetVector("_MarkRect2", mark2Rect);
          Graphics.Blit(null, _renderTex, _watermark);
        }

        if (!_texture) {
          _texture = new Texture2D(_renderTex.width, _renderTex.width);
          _texture.name = "Screenshot";
        }

        _texture.ReadPixels(textureRect, 0, 0, false);
      RenderTexture.active = lastRTT;

      _camera.enabled = false;

      return _texture;
    }

    private void OnDestroy() {
      if (_renderTex) {
        _renderTex.Release();
        Help.SafeDestroy(_renderTex);
      }
      if (_texture) {
        Help.SafeDestroy(_texture);
      }
      if (_watermark) {
        Help.SafeDestroy(_watermark);
      }
    }
  }
}
