/*
 * The backdrop behind every screen. Its size is the world area the camera shows, which screens use
 * to slide their content off and on, and its shadow scale follows the puzzle's zoom.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    private static Background _instance;
    public static Background Instance
    {
        get
        {
            if (_instance == null)
                _instance = Game.InitSingleton<Background>();

            return _instance;
        }
    }

    public float Width
    {
        get { return Game.Instance.ScreenCoords.width; }
    }

    public float Height
    {
        get { return Game.Instance.ScreenCoords.height; }
    }

    public void SetShadowScaleFactor(float factor)
    {
        Shader.SetGlobalFloat("_ShadowScaleFactor", factor);
    }
}
