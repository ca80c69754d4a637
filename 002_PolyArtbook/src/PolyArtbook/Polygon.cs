/*
 * Displays one numbered puzzle piece as a draggable mesh that eases toward a target position and
 * plays a glare when it arrives. Init builds the mesh from a PolygonData, a fan of triangles plus
 * digit quads from NumbersFontManager. It then fits the scale into a 220 by 350 box and chooses a
 * polygon or box collider. While BindPosition is set, Update eases the scale, and the position
 * once the appearing delay has run out; PlanShiningIfNeed and BindPosition arm the one-shot Shine.
 * The font manager's rebuild event rewrites the digit UVs at the end of the mesh, and OnDestroy
 * unsubscribes from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;

namespace PolyArtbook
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    [RequireComponent(typeof(TransformGesture))]
    public class Polygon : MonoBehaviour
    {
        public static readonly Vector3 ZERO_POSITION = new Vector3(-1700, 1500, 0);
        
        private const string SHADER = "Geometry/Polygon";
        private const string SHADOW_KEYWORD = "DRAW_SHADOW";

        /// <summary>
        /// Fraction of the remaining distance that the scale and position easing in Update covers
        /// each frame, so the speed of the movement depends on the frame rate.
        /// </summary>
        private const float MOVE_SPEED = 0.1f;

        private const float WIDTH = 220;
        private const float HEIGHT = 350;
        /// <summary>
        /// Below this scaled incenter-to-edge distance, a piece gets an enlarged box collider
        /// instead of a polygon collider.
        /// </summary>
        private const float MIN_POLYGON_RADIUS = 30;
        private const float MIN_COLLIDER_SIZE = 120;

        private PolygonData _data;

        public Vector3 Position = ZERO_POSITION;

        public TransformGesture Gesture;

        private MeshFilter _filter;
        private MeshRenderer _renderer;
        private Mesh _mesh;

        private Vector2 _center;
        private Vector2 _size;
        private float _scale = 1;
        private NumbersFontManager _fontManager;

        /// <summary>
        /// Starts at float.MaxValue, which subtracting a frame time leaves unchanged, so the piece
        /// does not move toward Position until a finite delay is set, as PlanShiningIfNeed does.
        /// </summary>
        public float _appearingDelay = float.MaxValue;
        public bool _blinked = true;

        private static Material _piecesMat = null;
        /// <summary>
        /// Shared by every piece and created on first use. It is a copy of the bold font's
        /// material, so it starts with the font's texture; it is switched to the polygon shader,
        /// given the triangle-shadow texture and marked DontSave so it is not saved with the scene.
        /// </summary>
        private static Material piecesMat
        {
            get
            {
                if (_piecesMat == null)
                {
                    _piecesMat = new Material(Fonts.PtSans_bold.material);
                    _piecesMat.shader = Shader.Find(SHADER);
                    _piecesMat.hideFlags = HideFlags.DontSave;
                    _piecesMat.SetTexture("_TriangleTex", Resources.Load<Texture2D>("Textures/TriangleShadow"));
                }
                return _piecesMat;
            }
        }

        /// <summary>
        /// Turns the keyword on or off globally, affecting every material whose shader uses it, not
        /// just this piece.
        /// </summary>
        public static void SetGlobalShadow(bool enabled)
        {
            if (enabled)
            {
                Shader.EnableKeyword(SHADOW_KEYWORD);
            }
            else
            {
                Shader.DisableKeyword(SHADOW_KEYWORD);
            }
        }

        public int Idx
        {
            get { return _data.Idx; }
        }

        private bool _bindPosition = true;
        /// <summary>
        /// Setting it to either value clears _blinked, so the next arrival within 5 units of
        /// Position plays the glare again.
        /// </summary>
        public bool BindPosition
        {
			get { return _bindPosition; }
            set
            {
                _bindPosition = value;
                _blinked = false;
            }
        }

		public Mesh Mesh
		{
			get { return _mesh; }
		}

        public Vector2 Size
        {
			get { return _size; }
        }

		public Vector2 ScaledSize
		{
			get { return _size * _scale; }
		}

		/// <summary>
		/// Distance from the local origin to the mesh's left bound, times the scale; e.g. size.x
		/// 100, center.x 10 and scale 2 give 80 here and 120 for RightScaledWidth.
		/// </summary>
		public float LeftScaledWidth
		{
			get { return (_size.x * 0.5f - _center.x) * _scale; }
		}

		public float RightScaledWidth
		{
			get { return (_size.x * 0.5f + _center.x) * _scale; }
		}

		public Collider2D Collider
		{
			get;
			private set;
		}

        public void Init(PolygonData data, NumbersFontManager fontManager)
        {
            // Awake copies the filter's shared mesh into _mesh, so Init builds only when the
            // filter had no mesh, and any later call returns at once.
            if (_mesh != null)
            {
                return;
            }

            // Must be set before CreateMeshPolygon, which asks the font manager for the digit
            // quads.
            _fontManager = fontManager;

            _mesh = CreateMeshPolygon(data);
            _data = data;
            _filter.mesh = _mesh;

            _size = _mesh.bounds.size;
            _center = _mesh.bounds.center;

            // Fits the width to 220 first, then the height to 350 if that overflows. E.g. size 110
            // by 200 gives 2, the scaled height 400 exceeds 350, so the scale becomes 1.75; the
            // clamp keeps it within 0.5 to 4.
            _scale = WIDTH / Size.x;
            if (ScaledSize.y > HEIGHT)
            {
                _scale = HEIGHT / Size.y;
            }
            _scale = Help.Clamp(_scale, 0.5f, 4);

            var vertices = new List<Vector3>(data.Vertices);

            // When GetDistance from the incenter to the first edge, times the scale, falls below
            // 30, a box centred on the bounds and at least 120 on each side is used instead of the
            // exact outline, so thin pieces still get a usable hit area.
            if (GeometryHelper.GetDistance(GeometryHelper.ComputeTriangleIncenter(vertices), vertices[0], vertices[1]) * _scale < MIN_POLYGON_RADIUS)
            {
                var boxCollider2D = gameObject.AddComponent<BoxCollider2D>();
                var boxSize = _size;
                boxSize.x = Mathf.Max(boxSize.x, MIN_COLLIDER_SIZE);
                boxSize.y = Mathf.Max(boxSize.y, MIN_COLLIDER_SIZE);
                boxCollider2D.size = boxSize;
                boxCollider2D.offset = _center;
                Collider = boxCollider2D;
            }
            else
            {
                var polygonCollider = gameObject.AddComponent<PolygonCollider2D>();
                polygonCollider.points = vertices.Select(input => (Vector2)input).ToArray();
                Collider = polygonCollider;
            }

            // Keeps the digit UVs valid when the font atlas is rebuilt; OnDestroy removes this
            // handler.
            _fontManager.FontTextureRebuilt += OnFontTextureRebuilt;
        }

        #region Unity Methods

        void Awake()
        {
            _filter = gameObject.GetComponent<MeshFilter>();
            _mesh = _filter.sharedMesh;
            _renderer = gameObject.GetComponent<MeshRenderer>();
            _renderer.sharedMaterial = piecesMat;
            Gesture = gameObject.GetComponent<TransformGesture>();
            Gesture.Type = TransformGesture.TransformType.Translation;
        }

        void Update()
        {
            // Rotation is reset every frame, so the TransformGesture, which Awake sets to
            // translation, can only move the piece.
            transform.rotation = Quaternion.identity;
            if (BindPosition)
            {
                // The scale eases toward _scale whether or not the delay has elapsed; only the
                // position waits for it.
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(_scale, _scale, 1), MOVE_SPEED);

                if (_appearingDelay > 0)
                {
                    _appearingDelay -= Time.deltaTime;
                }
                else
                {
                    // Vector2.Lerp drops z, so local z becomes 0 once movement starts.
                    transform.localPosition = Vector2.Lerp(transform.localPosition, Position, MOVE_SPEED);
                }
                // Fires once on arrival within 5 units on each axis; Shine sets _blinked so it
                // does not repeat every frame.
                if (!_blinked && Math.Abs(transform.localPosition.x - Position.x) < 5 && Math.Abs(transform.localPosition.y - Position.y) < 5)
                {
                    Shine();
                }
            }
        }

        #endregion

        private void OnFontTextureRebuilt()
        {
            // CreateMeshPolygon appended the digit quads last, four UVs each, so digit j from the
            // end fills the four slots starting at length - 4j; e.g. Idx 12 puts '2' in the last
            // four and '1' in the four before.
            var uvs = _mesh.uv;

            var text = Idx.ToString();
            for (var j = 1; j <= text.Length; j++)
            {
                var info = _fontManager.GetInfo(text[text.Length - j], _data.FontSize);
                uvs[uvs.Length - j * 4] = info.uvTopLeft;
                uvs[uvs.Length - j * 4 + 1] = info.uvTopRight;
                uvs[uvs.Length - j * 4 + 2] = info.uvBottomRight;
                uvs[uvs.Length - j * 4 + 3] = info.uvBottomLeft;
            }

            _mesh.uv = uvs;
        }
        
        private Mesh CreateMeshPolygon(PolygonData data)
        {
            var triangles = new List<int>();

            var vertices = new List<Vector3>(data.Vertices);
            var colors = new List<Color>(vertices.Count);
            var uv = new List<Vector2>(vertices.Count);
            var normals = new List<Vector3>(vertices.Count);

            // Fan triangulation from vertex 0, which needs the vertices in outline order of a
            // convex shape: a pentagon gives (0,1,2), (0,2,3) and (0,3,4).
            var tricount = vertices.Count - 2;
            for (var i = 0; i < tricount; i++)
            {
                triangles.Add(0);
                triangles.Add(i + 1);
                triangles.Add(i + 2);
            }

            // UVs cycle up, zero, right every three vertices; each vertex's normal carries the
            // polygon index in x.
            var uvs = new[] { Vector2.up, Vector2.zero, Vector2.right };
            var n = new Vector3(data.Idx, 1, 1);
            for (var k = 0; k < vertices.Count; k++)
            {
                colors.Add(data.Color);
                uv.Add(uvs[k % 3]);
                normals.Add(n);
            }

            var len = data.Idx.ToString().Length;
            var vertexes = new List<Vector3>(len * 4);
            var colorer = new List<Color>(len * 4);
            var tex = new List<Vector2>(len * 4);
            var tris = new List<int>(len * 6);
            var n2 = new List<Vector3>(len * 4);
            // The number colour is the light one on a dark fill and the dark one otherwise; the
            // returned quads are appended after the polygon's own vertices, which
            // OnFontTextureRebuilt relies on.
            _fontManager.AddNumberData(ref vertexes, ref colorer, ref tex, ref tris, ref n2, data.Incetner, vertices.Count, data.Idx, data.FontSize, GeometryHelper.IsDark(data.Color) ? _fontManager.PiecesLightNumColor : _fontManager.PiecesDarkNumColor, NumbersFontManager.FONT_SIZE_GF);

            vertices.AddRange(vertexes);
            colors.AddRange(colorer);
            uv.AddRange(tex);
            triangles.AddRange(tris);
            normals.AddRange(n2);

            var mesh = new Mesh();
            mesh.SetVertices(vertices);
            mesh.SetTriangles(triangles, 0);
            mesh.SetColors(colors);
            mesh.SetUVs(0, uv);
            mesh.SetNormals(normals);
            mesh.RecalculateBounds();
            return mesh;
        }

        /// <summary>
        /// Only the first call takes effect. Update only counts the delay down, so later calls
        /// return early unless the field is set back to float.MaxValue.
        /// </summary>
        public void PlanShiningIfNeed(float delay)
        {
            if (_appearingDelay < float.MaxValue)
            {
                return;
            }
            _appearingDelay = delay;
            _blinked = false;
        }

        private void Shine()
        {
            _blinked = true;
            // The glare is parented to this piece and then placed at local (0, 0, -1), which
            // overrides the world position Create gave it.
            var glare = PolygonGlare.Create(transform, this, transform.position);
			glare.transform.localPosition = Vector3.back;
        }

        private void OnDestroy()
        {
            if (_fontManager)
            {
                _fontManager.FontTextureRebuilt -= OnFontTextureRebuilt;
            }
        }
    }
}
