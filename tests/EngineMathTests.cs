using System.Collections.Generic;
using Hive.Geometry;
using PolyArtbook;
using UnityEngine;
using Xunit;

/* Engine rules the painting rests on that no screen test reaches: a dynamic font whose texture grows
   moves every glyph and fires Font.textureRebuilt, and the wireframe must re-read its number UVs;
   polygons baked into one mesh are destroyed, and must not take the baked renderer's material with them;
   and a polygon coloured by its material colours a copy of its own, not the shared one. */
public class EngineMathTests
{
    [Fact]
    public void FontTextureGrowth_MovesWireframeNumberUvsToTheNewGlyphPlaces()
    {
        EngineHost.Reset();
        var fonts = new GameObject("Fonts").AddComponent<NumbersFontManager>();
        fonts.NumbersFont = new Font();
        var triangle = new[] { new Vector3(0, 0, 0), new Vector3(100, 0, 0), new Vector3(0, 100, 0) };
        var builder = new WireframeMeshBuilder(fonts, 16);
        builder.AddPolygon(new List<Vector3>(triangle));
        builder.AddNumber(new Vector3(30, 30, 0), 7, 40, Color.white);
        var view = new GameObject("Wireframe").AddComponent<WireframeView>();
        view.Init(builder, fonts, new[] { new PolygonData(7, triangle, Vector2.zero, Color.red, 40) });
        var before = view.MeshFilter.sharedMesh.uv[6];

        fonts.NumbersFont.RequestCharactersInTexture("0123456789", 200);

        CharacterInfo seven;
        Assert.True(fonts.NumbersFont.GetCharacterInfo('7', out seven, 40));
        var uvs = view.MeshFilter.sharedMesh.uv;
        Assert.NotEqual(before, uvs[6]);
        Assert.Equal(new[] { seven.uvTopLeft, seven.uvTopRight, seven.uvBottomRight, seven.uvBottomLeft }, new[] { uvs[6], uvs[7], uvs[8], uvs[9] });
    }

    [Fact]
    public void MeshBaker_BakedPolygons_LeaveALiveSharedMaterialOnTheBakedRenderer()
    {
        EngineHost.Reset();
        var baker = new GameObject("Baked").AddComponent<MeshBaker>();
        foreach (var x in new[] { 0, 100 })
        {
            var polygon = new GameObject("Polygon").AddComponent<PolygonMesh>();
            polygon.transform.parent = baker.transform;
            polygon.Vertices = new[] { new Vector3(x, 0, 0), new Vector3(x + 100, 0, 0), new Vector3(x, 100, 0) };
        }

        baker.Bake(false);
        EngineHost.RunFrame();

        Assert.Empty(baker.GetComponentsInChildren<PolygonMesh>());
        Assert.True(baker.GetComponent<MeshRenderer>().sharedMaterial != null);
    }

    [Fact]
    public void PolygonMesh_SwitchedToMaterialMode_ColoursAndDestroysItsOwnCopy()
    {
        EngineHost.Reset();
        var polygon = new GameObject("Polygon").AddComponent<PolygonMesh>();
        var shared = polygon.Material;

        polygon.ColorMode = PolygonColorMode.Material;
        polygon.Color = Color.red;
        EngineHost.RunFrame();
        Object.Destroy(polygon.gameObject);
        EngineHost.RunFrame();

        Assert.True(shared != null);
        Assert.NotEqual(Color.red, shared.color);
    }
}
