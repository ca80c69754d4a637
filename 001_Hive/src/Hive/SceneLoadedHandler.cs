/*
 * Callback signature that receives a Unity SceneManagement Scene.
 */
using UnityEngine.SceneManagement;

namespace Hive
{
    public delegate void SceneLoadedHandler (Scene scene);
}
