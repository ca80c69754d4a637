/*
 * Two tween targets that expose a color: one reads and writes the "_Color" property of the
 * renderer's material, the other the vertex colors of the filter's mesh.
 */
using Tween;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class MeshMatTweenTarget : TweenTarget
{
    private Material _material;

    private void Awake()
    {
        _material = gameObject.GetComponent<MeshRenderer>().material;
    }

    public override Color Color
    {
        get
        {
            return _material.GetColor("_Color");
        }
        set
        {
            _material.SetColor("_Color", value);
        }
    }
}

[RequireComponent(typeof(MeshFilter))]
public class MeshTweenTarget : TweenTarget
{
    private MeshFilter _filter;

    private void Awake()
    {
        _filter = gameObject.GetComponent<MeshFilter>();
    }

    public override Color Color
    {
        get
        {
            return _filter.mesh.colors[0];
        }
        set
        {
            // A new array the size of the current colors is filled with value and assigned back;
            // the getter reports only the first vertex.
            var colors = new Color[_filter.mesh.colors.Length];
            colors.Fill(value);
            _filter.mesh.colors = colors;
        }
    }
}
