/*
 * A text label: its text, font, font size and colour.
 */
using UnityEngine;

/// <summary>
/// A plain data holder: each setter only stores its value and nothing here redraws text.
/// </summary>
public class TextLabel : MonoBehaviour
{
    [SerializeField]
    private string _text;

    [SerializeField]
    private Font _font;

    [SerializeField]
    private int _fontSize;

    /// <summary>
    /// Defaults to white, the same colour TweenTarget.Color reports when no sprite or label is
    /// found.
    /// </summary>
    [SerializeField]
    private Color _color = Color.white;

    public string Text
    {
        get { return _text; }
        set { _text = value; }
    }

    public Font Font
    {
        get { return _font; }
        set { _font = value; }
    }

    public int FontSize
    {
        get { return _fontSize; }
        set { _fontSize = value; }
    }

    public Color Color
    {
        get { return _color; }
        set { _color = value; }
    }
}
