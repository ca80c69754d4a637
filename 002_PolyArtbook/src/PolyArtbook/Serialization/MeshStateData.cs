/*
 * Saved progress for one artwork: its lock value, flags, a per-triangle progress array and a
 * history of triangle indices whose progress is 1. Create sizes Progress from the artwork's mesh,
 * and Validate fits loaded data to a given mesh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PolyArtbook.Serialization
{
    public class MeshStateData : Serializable<MeshStateData>
    {

        public int Locked;
        public bool Edited;
        public bool Unlocked;

        public float[] Progress = new float[0];
        public List<int> History = new List<int>();

        /// <summary>
        /// Outside code gets instances through Create.
        /// </summary>
        private MeshStateData() { }

        public static MeshStateData Create(ArtworkData artwork)
        {
            var data = new MeshStateData();

            int polygonCount = artwork.Mesh.triangles.Length / 3;

            data.Progress = new float[polygonCount];
            data.Locked = artwork.Locked;

            return data;
        }

        public void Validate(Mesh mesh)
        {
            int polygonCount = mesh.triangles.Length / 3;

            // Resizes to the mesh's triangle count, keeping the overlapping prefix. New entries
            // are zero.
            if(Progress.Length != polygonCount)
            {
                float[] savedProgress = Progress;
                Progress = new float[polygonCount];

                int size = Mathf.Min(polygonCount, savedProgress.Length);

                for (int i = 0; i < size; i++)
                    Progress[i] = savedProgress[i];
            }

            int edited = 0;
            for(int i = 0; i < polygonCount; i++)
            {
                if (Progress[i] == 1)
                    edited++;
            }

            // Example with 4 triangles, Progress [1, 0, 1, 0] and History [2, 7]: 7 is dropped,
            // leaving one entry against two completed triangles, so History is cleared and rebuilt
            // as [0, 2]. A rebuild keeps index order, not completion order.
            History.RemoveAll(index => index > polygonCount-1);

            if (History.Count != edited)
                History.Clear();

            if (History.Count == 0)
            {
                for (int i = 0; i < polygonCount; i++)
                {
                    if (Progress[i] == 1)
                        History.Add(i);
                }
            }
        }
    }
}
