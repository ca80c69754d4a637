using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Grid-like structure wich want tp be expanded by one of two dimensions
/// </summary>
/// <typeparam name="T">Type of stored items</typeparam>
public class ListedGrid<T>
{
    private const string AOOR_EXC_MSG = "ListedGrid: Argument out of range!";

    private List<T[]> _list;
    private int _width;

    public ListedGrid(int width)
    {
        _list = new List<T[]>();
        _width = width;
    }

    /// <summary>
    /// Grid width
    /// </summary>
    public int Width
    {
        get { return _width; }
    }

    /// <summary>
    /// Grid height
    /// </summary>
    public int Height
    {
        get { return _list.Count; }
    }

    /// <summary>
    /// Grid element index getter
    /// </summary>
    /// <param name="i">Index along Width axis</param>
    /// <param name="j">Index along Height axis</param>
    /// <returns>Grid element</returns>
    public T this[int i, int j]
    {
        get
        {
            if (i >= _width)
                throw new ArgumentOutOfRangeException("i = " + i, AOOR_EXC_MSG);

            if (j >= _list.Count)
                throw new ArgumentOutOfRangeException("j = " + j, AOOR_EXC_MSG);

            return _list[j][i];
        }
        set
        {
            if (i >= _width)
                throw new ArgumentOutOfRangeException("i = " + i, AOOR_EXC_MSG);

            while (j >= _list.Count)
                _list.Add(new T[_width]);

            _list[j][i] = value;
        }
    }

    public override string ToString()
    {
        if (Height == 0)
            return "[Empty grid]";

        StringBuilder sb = new StringBuilder();

        for (int j = 0; j < Height; j++)
        {
            sb.Append(j + ": [");
            for (int i = 0; i < Width; i++)
            {
                sb.Append(this[i, j]);
                if (i != (Width - 1))
                    sb.Append(", ");
            }
            sb.AppendLine("]");
        }

        return sb.ToString();
    }
}
