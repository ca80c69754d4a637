/*
 * ScriptableObject asset holding the artwork list, reached through Resources.
 */
using System.Collections.Generic;
using UnityEngine;


namespace PolyArtbook
{
    [CreateAssetMenu(fileName = "MeshLibrary", menuName = "PolyArt/Library", order = 1)]
    public class MeshLibrary : ScriptableObject
    {
        [SerializeField]
        private List<ArtworkData> _artworks;

        public static MeshLibrary Instance
        {
            // Calls Resources.Load on each access instead of keeping a reference.
            get { return Resources.Load<MeshLibrary>("Library/MeshLibrary"); } 
        }

        public ArtworkData[] Artworks
        {
            // Returns a new array each time, so changing it leaves the stored list untouched.
            get { return _artworks.ToArray(); }
        }
    }
}
