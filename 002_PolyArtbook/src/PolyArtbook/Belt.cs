/*
 * Lays Polygon pieces along an arc of radius Radius. Sort places the first piece near the right
 * screen edge and steps each next piece leftward by the angle that the neighbouring widths plus
 * Shift subtend. It stops at the first piece that would pass the left edge, and pieces from there
 * on keep their old positions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PolyArtbook
{
    public class Belt : MonoBehaviour
    {
        public float Radius = 300;
        public float Shift  = 0.1f;

        public List<Polygon> Polygons;

        public int Count { get { return Polygons.Count; } }

        public Polygon AddPolygon(PolygonData data, NumbersFontManager fontManager)
        {
            var gameObject = new GameObject("Polygon" + data.Idx.ToString("000"));
            var newPolygon = gameObject.AddComponent<Polygon>();
            newPolygon.Init(data, fontManager);
            Polygons.Add(newPolygon);
            newPolygon.transform.SetParent(transform);
            // A piece that Sort stops before reaching keeps this position.
            newPolygon.transform.localPosition = Polygon.ZERO_POSITION;

            Sort();

            return newPolygon;
        }

        public void RemovePolygon(Polygon p)
        {
            Polygons.Remove(p);
            Sort();
        }

        public void Sort()
        {
            if (Count == 0) return;

            float x = Game.Instance.ScreenCoords.width * 0.5f;
            // For screen width 1000, LeftScaledWidth 50 and Shift 0.1, sin(angle) times Radius
            // gives an x of 449.9.
            float angle = -Mathf.Asin((Polygons[0].LeftScaledWidth + Shift - x) / Radius);
            Polygons[0].Position = new Vector3(Mathf.Sin(angle) * Radius, Mathf.Cos(angle) * Radius, -1);
            Polygons[0].PlanShiningIfNeed(0);

            for (int i = 1; i < Polygons.Count; ++i)
            {
                angle -= Mathf.Asin((Polygons[i - 1].RightScaledWidth + Polygons[i].LeftScaledWidth + Shift) / Radius);
                Vector3 position = new Vector3(Mathf.Sin(angle) * Radius, Mathf.Cos(angle) * Radius, -1);

                if (-position.x + Polygons[i].RightScaledWidth + Shift > x) break;

                Polygons[i].Position = position;
                // The shine delay grows by 0.4 seconds per slot along the belt.
                Polygons[i].PlanShiningIfNeed(i * 0.4f);
            }
        }

        public void Clear()
        {
            for (int i = 0; i < Polygons.Count; ++i) Destroy(Polygons[i].gameObject);
            Polygons.Clear();
        }

        public void Enabled(bool value) { foreach (var p in Polygons) p.Collider.enabled = value; }

        /// <summary>
        /// Lays out the belt again when Inspector values change.
        /// </summary>
        void OnValidate() { Sort(); }
    }
}
