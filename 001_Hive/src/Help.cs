/*
 * Static helpers shared across the game: money formatting, vector and colour edits that return
 * changed copies, easing curves, list and array utilities, lenient number parsing, and scale and
 * floating-text tweens. The two bounce methods share the BounceTag and PulseTag constants, so each
 * bounce first stops any bounce or pulse already running on the same transform. The Random
 * generator is created on first use and then reused by every caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tween;
using UnityEngine;

/// <summary>
/// Всякие хэлперы.
/// </summary>
public static class Help
{
    private const int BounceTag = 69;
    private const int PulseTag = 96;

    public static readonly Vector2 TouchAreaMinSize = new Vector2(90, 90);

    private static System.Random _random;
    public static System.Random Random
    {
        get
        {
            if (_random == null)
                _random = new System.Random();

            return _random;
        }
    }

    /// <summary>
    /// Values from ten million up are cut to whole millions by integer division and get a KK
    /// suffix, so 12,345,678 becomes "12KK" and 19,999,999 becomes "19KK". Smaller values keep
    /// every digit and are grouped with dots, so 1234567 becomes "1.234.567".
    /// </summary>
    public static string FormatMoney(int money)
    {
        if (money >= 10000000)
            return (money / 1000000).ToString("N0", MoneyFormat) + "KK";
        else
            return money.ToString("N0", MoneyFormat);
    }

    public static NumberFormatInfo MoneyFormat = new NumberFormatInfo
    {
        NumberGroupSizes = new int[] { 3 },
        NumberGroupSeparator = "."
    };

    /// <summary>
    /// Color and Vector types are structs, so these helpers change a copy and return it. The caller
    /// must use the result, as in position = position.Translate(0, 0, -10).
    /// </summary>
    public static Color SetOpacity(this Color c, float a)
    {
        c.a = a;
        return c;
    }

    public static Vector3 Translate(this Vector3 vector, float dx, float dy, float dz)
    {
        vector.x += dx;
        vector.y += dy;
        vector.z += dz;
        return vector;
    }

    public static Vector3 Translate(this Vector3 vector, Vector3 delta)
    {
        vector.x += delta.x;
        vector.y += delta.y;
        vector.z += delta.z;
        return vector;
    }

    public static Vector3 Translate(this Vector3 vector, Vector2 delta)
    {
        vector.x += delta.x;
        vector.y += delta.y;
        return vector;
    }

    public static Vector2 Translate(this Vector2 vector, float dx, float dy)
    {
        vector.x += dx;
        vector.y += dy;
        return vector;
    }

    public static Vector2 Translate(this Vector2 vector, Vector2 delta)
    {
        vector.x += delta.x;
        vector.y += delta.y;
        return vector;
    }

    public static Vector3 SetX(this Vector3 vector, float x)
    {
        vector.x = x;
        return vector;
    }

    public static Vector3 SetY(this Vector3 vector, float y)
    {
        vector.y = y;
        return vector;
    }

    public static Vector3 SetZ(this Vector3 vector, float z)
    {
        vector.z = z;
        return vector;
    }

    public static Vector2 SetX(this Vector2 vector, float x)
    {
        vector.x = x;
        return vector;
    }

    public static Vector2 SetY(this Vector2 vector, float y)
    {
        vector.y = y;
        return vector;
    }

    /// <summary>
    /// Unlike the other Translate overloads, dz becomes the z value itself, not an offset, because
    /// a Vector2 has no z to add to.
    /// </summary>
    public static Vector3 Translate(this Vector2 vector, float dx, float dy, float dz)
    {
        return new Vector3(vector.x + dx, vector.y + dy, dz);
    }

    public static Version ToVersion(this string v)
    {
        return new Version(v);
    }

    public static IEnumerable<T> GetEnumValues<T>()
    {
        return Enum.GetValues(typeof(T)).Cast<T>();
    }

    public static T Clamp<T>(this T val, T min, T max) where T : IComparable<T>
    {
        if (val.CompareTo(min) < 0) return min;
        else if (val.CompareTo(max) > 0) return max;
        else return val;
    }

    /// <summary>
    /// Keeps a running average in prev that moves 10% toward each new value, and returns the
    /// midpoint between the new average and the old one. With prev 0 and val 10, t is 1, the result
    /// is 0.5 and prev becomes 1, so the caller must keep prev between calls.
    /// </summary>
    public static float Normalize(this float val, ref float prev)
    {
        float t = val * 0.1f + prev * 0.9f;
        float k = Mathf.Lerp(t, prev, 0.5f);
        prev = t;

        return k;
    }

    /// <summary>
    /// Converting to Color32 maps each 0–1 channel to a byte, and the bytes are written as two hex
    /// digits each in RGBA order, so opaque red gives "#FF0000FF".
    /// </summary>
    public static string ToHex(this Color c)
    {
        Color32 c2 = c;
        return string.Format("#{0}{1}{2}{3}", c2.r.ToString("X2"), c2.g.ToString("X2"), c2.b.ToString("X2"), c2.a.ToString("X2"));
    }

    /// <summary>
    /// All four Lerp variants clamp t to 0..1 and reshape it before lerping: sine for ease-out, one
    /// minus cosine for ease-in, and 3t²−2t³ or 6t⁵−15t⁴+10t³ for the in-out curves. At t = 0.5,
    /// LerpOut has covered about 71% of the way, LerpIn about 29%, and both in-out curves exactly
    /// half.
    /// </summary>
    public static float LerpOut(float a, float b, float t)
    {
        t = Clamp(t, 0, 1);
        return Mathf.Lerp(a, b, Mathf.Sin(t * Mathf.PI * 0.5f));
    }

    public static float LerpIn(float a, float b, float t)
    {
        t = Clamp(t, 0, 1);
        return Mathf.Lerp(a, b, 1f - Mathf.Cos(t * Mathf.PI * 0.5f));
    }

    public static float LerpInOut(float a, float b, float t)
    {
        t = Clamp(t, 0, 1);
        return Mathf.Lerp(a, b, t * t * (3f - 2f * t));
    }

    public static float LerpInOutSmooth(float a, float b, float t)
    {
        t = Clamp(t, 0, 1);
        return Mathf.Lerp(a, b, t * t * t * (t * (6f * t - 15f) + 10f));
    }

    public static Color Shift(this Color c, float shift)
    {
        return new Color(Clamp(c.r + shift, 0f, 1f), Clamp(c.g + shift, 0f, 1f), Clamp(c.b + shift, 0f, 1f), c.a);
    }

    /// <summary>
    /// Returns null for a scene that isn't loaded. The first pass looks at active objects. The
    /// second pass, over Resources.FindObjectsOfTypeAll, also reaches inactive ones, so a disabled
    /// root is still found. The first object whose GameObject belongs to the scene wins.
    /// </summary>
    public static T GetRootComponent<T>(this UnityEngine.SceneManagement.Scene scene) where T : MonoBehaviour
    {
        if (!scene.isLoaded)
            return null;

        T[] objects = GameObject.FindObjectsOfType<T>();
        for (int i = 0; i < objects.Length; i++)
            if (objects[i].gameObject.scene == scene)
                return objects[i];

        objects = Resources.FindObjectsOfTypeAll<T>();
        for (int i = 0; i < objects.Length; i++)
            if (objects[i].gameObject.scene == scene)
                return objects[i];

        return null;
    }

    public static void FillParent(this Transform transform)
    {
        RectTransform rect = transform as RectTransform;

        if (rect != null)
        {
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = new Vector2(1f, 1f);
            rect.offsetMax = Vector2.zero;
            rect.offsetMin = Vector2.zero;

            rect.localScale = new Vector3(1, 1, 1);
        }
    }

    public static void SafeDestroy(this UnityEngine.Object o)
    {
        GameObject.Destroy(o);
    }

    public static T LastItem<T>(this IList<T> collection)
    {
        return collection[collection.Count - 1];
    }

    public static T LastItemOrDefault<T>(this IList<T> collection, T defaultValue)
    {
        return (collection.Count > 0) ? collection[collection.Count - 1] : defaultValue;
    }

    public static void Fill<T>(this T[] array, T with)
    {
        for (int i = 0; i < array.Length; i++)
            array[i] = with;
    }

    public static void Fill<T>(this T[] array, Func<T> with)
    {
        for (int i = 0; i < array.Length; i++)
            array[i] = with();
    }

    public static void Fill<T>(this T[] array, Func<int, T> with)
    {
        for (int i = 0; i < array.Length; i++)
            array[i] = with(i);
    }

    /// <summary>
    /// Commas are turned into dots before parsing with a dot decimal separator, so "1,5" and "1.5"
    /// both give 1.5 whatever the device culture. A string with both marks, such as "1.234,5",
    /// becomes "1.234.5", fails to parse and returns defaultValue.
    /// </summary>
    public static float ParseFloat(string str, float defaultValue = 0)
    {
        NumberFormatInfo info = new NumberFormatInfo { NumberDecimalSeparator = "." };
        str = str.Replace(',', '.');

        float fValue;
        if (float.TryParse(str, NumberStyles.Any, info, out fValue))
            return fValue;

        return defaultValue;
    }

    public static int ParseInt(string str, int defaultValue = 0)
    {
        int iValue;
        if (int.TryParse(str, out iValue))
            return iValue;

        return defaultValue;
    }

    /// <summary>
    /// Fisher–Yates shuffle from the end: each position n is swapped with a random index from 0 to
    /// n inclusive, which gives every order the same chance. Lists of zero or one item are left as
    /// they are.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = Random.Next(n + 1);
            T val = list[k];
            list[k] = list[n];
            list[n] = val;
        }
    }

    public static bool AddExclusive<T>(this IList<T> list, T element)
    {
        if (!list.Contains(element))
        {
            list.Add(element);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Stopping both tags first means a new bounce of either kind cancels the running one, so two
    /// scale tweens never fight. This one shrinks to 0.8 and then springs back to 1.
    /// </summary>
    public static void BounceInner(this Transform transform)
    {
        transform.StopTween(BounceTag);
        transform.StopTween(PulseTag);

        var sequence = new Sequence
        (
            new ScaleTo(0.8f, 0.8f, 0.1f),
            new EaseElasticOut(new ScaleTo(1f, 1f, 0.4f), 0.7853982f)
        );

        sequence.Tag = PulseTag;
        transform.RunTween(sequence);
    }

    public static void BounceOuter(this Transform transform)
    {
        transform.StopTween(BounceTag);
        transform.StopTween(PulseTag);

        var sequence = new Sequence
        (
            new EaseElasticIn(new ScaleTo(1.2f, 1.2f, 0.3f), -0.7853982f),
            new EaseElasticOut(new ScaleTo(1f, 1f, 0.4f), 0.7853982f)
        );

        sequence.Tag = BounceTag;
        transform.RunTween(sequence);
    }

    public static void FlyAway(this string text, Font font, int size, Color color, Vector3 position, float shift)
    {
        var lab = new GameObject("FlyAwayText").AddComponent<TextLabel>();

        lab.transform.position = position;
        lab.Font = font;
        lab.FontSize = size;
        lab.Color = color;
        lab.Text = text;
        // Alpha is cleared only after the label has taken the original colour. The label therefore
        // starts opaque and ColorTo fades it toward this transparent copy over 1.5 seconds, before
        // DestroyObject removes it.
        color.a = 0;

        var sequence = new Sequence
        (
            new Union
            (
                new ColorTo(color, 1.5f, ColorChannels.RGBA),
                new EaseExponentialOut(new PositionBy(0, shift, 1.5f, Space.Self))
            ),

            new DestroyObject(lab.gameObject)
        );

        lab.RunTween(sequence);
    }
}
