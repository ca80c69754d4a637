/*
 * Places elements in a grid of a fixed number of columns, row by row, each in the first free
 * place where it fits: a small one takes one cell, a big one two by two cells. An element's
 * position is its top left cell (x column, y row).
 */
using System.Collections.Generic;

public class GridMatrix
{
    private readonly ListedGrid<bool> _cells;
    private readonly int _maxRows;
    private readonly Dictionary<int, Point2> _positions = new Dictionary<int, Point2>();

    public GridMatrix(int columns, int maxRows)
    {
        _cells = new ListedGrid<bool>(columns);
        _maxRows = maxRows;
    }

    public void AddElement(int index, bool big)
    {
        int size = big ? 2 : 1;
        for (int y = 0; y < _maxRows; y++)
        {
            for (int x = 0; x + size <= _cells.Width; x++)
            {
                if (IsFree(x, y, size))
                {
                    for (int i = 0; i < size; i++)
                        for (int j = 0; j < size; j++)
                            _cells[x + i, y + j] = true;

                    _positions[index] = new Point2(x, y);
                    return;
                }
            }
        }
    }

    private bool IsFree(int x, int y, int size)
    {
        for (int i = 0; i < size; i++)
            for (int j = 0; j < size; j++)
                if (y + j < _cells.Height && _cells[x + i, y + j])
                    return false;

        return true;
    }

    public int GetNumberOfRows()
    {
        return _cells.Height;
    }

    public Point2 GetElementPosition(int index)
    {
        return _positions[index];
    }
}
