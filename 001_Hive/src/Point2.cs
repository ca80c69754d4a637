/*
 * An integer 2D point with component-wise arithmetic and value equality.
 */
using System;

public struct Point2
{
    public int x;
    public int y;

    public Point2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public static Point2 operator +(Point2 a, Point2 b)
    {
        return new Point2(a.x + b.x, a.y + b.y);
    }

    public static Point2 operator -(Point2 a, Point2 b)
    {
        return new Point2(a.x - b.x, a.y - b.y);
    }

    public static Point2 operator *(Point2 a, int b)
    {
        return new Point2(a.x * b, a.y * b);
    }

    /// <summary>
    /// Integer division truncates toward zero, so (-3, 5) / 2 gives (-1, 2). Dividing by zero
    /// throws.
    /// </summary>
    public static Point2 operator /(Point2 a, int b)
    {
        return new Point2(a.x / b, a.y / b);
    }

    public static bool operator ==(Point2 a, Point2 b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(Point2 a, Point2 b)
    {
        return !a.Equals(b);
    }

    public override bool Equals(object obj)
    {
        // Any boxed value that isn't a Point2 compares unequal.
        if (obj.GetType() != typeof(Point2))
            return false;

        Point2 p = (Point2)obj;
        if (this.x == p.x && this.y == p.y)
            return true;

        return false;
    }

    /// <summary>
    /// Sums the component hashes, so mirrored points such as (1, 2) and (2, 1) share a hash. Equals
    /// still tells them apart.
    /// </summary>
    public override int GetHashCode()
    {
        return x.GetHashCode() + y.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("({0}, {1})", x, y);
    }
}
