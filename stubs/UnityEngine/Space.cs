/* Stands in for Unity's Space enum: whether a move or turn is given in world or local (self) axes. */
namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }
}
