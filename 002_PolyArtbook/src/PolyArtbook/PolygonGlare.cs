/*
 * A short-lived glare placed over a piece. Create instantiates the prefab under the piece and
 * copies the first triangle of the piece's mesh into a new mesh. Start runs the base effect, then
 * destroys both that mesh and the object.
 */
using System.Collections;
using UnityEngine;

namespace PolyArtbook
{
    public class PolygonGlare : BaseGlare
    {
        [SerializeField]
        private MeshFilter _meshFilter;

        /// <summary>
        /// Unity runs Start as a coroutine here. The mesh is destroyed explicitly because AddMesh
        /// created it and destroying the object does not free it.
        /// </summary>
        private IEnumerator Start()
        {
            yield return StartEffect();
            Destroy(_meshFilter.sharedMesh);
            Destroy(gameObject);
        }

        /// <summary>
        /// Only the first three vertices, colours and triangle indices are copied, which is the
        /// first triangle of the source.
        /// </summary>
        private void AddMesh(Mesh source)
        {
            var mesh = new Mesh();
            var vertices = new Vector3[3];
            var uvs = new Vector2[3];
            var colors = new Color[3];
            var triangles = new int[3];
            for (var i = 0; i < 3; i++)
            {
                vertices[i] = source.vertices[i];
                colors[i] = source.colors[i];
                triangles[i] = source.triangles[i];
            }

            var minX = float.MaxValue;
            var maxX = float.MinValue;
            var minY = float.MaxValue;
            var maxY = float.MinValue;
            for (var i = 0; i < 3; i++)
            {
                minX = Mathf.Min(vertices[i].x, minX);
                maxX = Mathf.Max(vertices[i].x, maxX);
                minY = Mathf.Min(vertices[i].y, minY);
                maxY = Mathf.Max(vertices[i].y, maxY);
            }

            // UVs are the vertices normalised to their bounding box; e.g. x from -10 to 30 maps
            // -10 to 0, 10 to 0.5 and 30 to 1.
            for (var i = 0; i < 3; i++)
            {
                uvs[i].x = (vertices[i].x - minX) / (maxX - minX);
                uvs[i].y = (vertices[i].y - minY) / (maxY - minY);
            }

            mesh.vertices = vertices;
            mesh.uv = uvs;
            mesh.colors = colors;
            mesh.triangles = triangles;

            _meshFilter.sharedMesh = mesh;
        }

        public static PolygonGlare Create(Transform parent, Polygon polygon, Vector2 targetPosition)
        {
            var obj = Instantiate(Resources.Load<PolygonGlare>("Prefabs/Gameplay/PolygonGlare"), parent);
            // Set in world space, one unit along Vector3.back (z - 1) from the target.
            obj.transform.position = (Vector3)targetPosition + Vector3.back;
            obj.AddMesh(polygon.Mesh);
            return obj;
        }
    }
}
