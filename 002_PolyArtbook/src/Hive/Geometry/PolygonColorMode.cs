/*
 * How a PolygonMesh is coloured: through its own material, or through its vertex colours.
 */
namespace Hive.Geometry
{
    public enum PolygonColorMode
    {
        Material,
        MeshColors,
    }
}
