/* Stands in for Unity's small enums used with maths, textures and renderers (Space, TextureFormat, UnityEngine.Rendering probe/shadow modes). */
namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }
}
