/*
 * The game-wide object. It owns the world camera that every screen renders through, sized so that
 * the canvases' 1080x1920 reference (expanded to the screen's aspect) fills the view, answers the
 * world rectangle the screen shows, keeps the default button and dialog sounds, and creates the
 * game's singleton components on first use.
 */
using System.Collections.Generic;
using UnityEngine;

public class Game : MonoBehaviour
{
    public static List<AudioClip> DefaultButtonSfxs = new List<AudioClip>();
    public static List<AudioClip> DefaultDialogOpenSfxs = new List<AudioClip>();

    public Camera WorldCamera;

    private static Game _instance;
    public static Game Instance
    {
        get
        {
            if (_instance == null)
                _instance = InitSingleton<Game>();

            return _instance;
        }
    }

    public Rect ScreenCoords
    {
        get
        {
            Vector2 min = WorldCamera.ScreenToWorldPoint(Vector3.zero);
            Vector2 max = WorldCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
            return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
        }
    }

    void Awake()
    {
        if (WorldCamera == null)
        {
            WorldCamera = gameObject.AddComponent<Camera>();
            WorldCamera.orthographic = true;
        }

        Update();
    }

    void Update()
    {
        WorldCamera.orthographicSize = Mathf.Max(960f, 540f * Screen.height / Screen.width);
    }

    /// <summary>
    /// Returns the scene's component of type T, or a new one on its own GameObject that survives
    /// scene changes.
    /// </summary>
    public static T InitSingleton<T>() where T : Component
    {
        T instance = FindObjectOfType<T>();

        if (instance == null)
        {
            var go = new GameObject(typeof(T).Name);
            DontDestroyOnLoad(go);
            instance = go.AddComponent<T>();
        }

        return instance;
    }
}
