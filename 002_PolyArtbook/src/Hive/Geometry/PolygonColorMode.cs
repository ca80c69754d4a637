/*
 * How a PolygonMesh is coloured: through its vertex colours (the default, which MeshBaker bakes), or
 * through its own material.
 */
namespace Hive.Geometry
{
    public enum PolygonColorMode
    {
        MeshColors,
        Material,
    }
}
