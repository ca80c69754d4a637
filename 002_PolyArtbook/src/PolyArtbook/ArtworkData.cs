/*
 * Serialized description of one artwork: type, mesh, lock value, size flag, social link and asset
 * bundle name, with the name copied from the mesh whenever one is assigned.
 */
using System;
using UnityEngine;

namespace PolyArtbook
{
    [Serializable]
    public class ArtworkData
    {
        public ArtworkType Type;

        [SerializeField]
        [HideInInspector]
        private String _name;

        [SerializeField]
        private Mesh _mesh;

        public int Locked;
        public bool Big;

        [SerializeField]
        private string _socialLink;

        public string AssetBundle;

        public string Id { get; set; }

        public Boolean MeshIsExisis
        {
            // Uses Unity's object-to-bool conversion, so a missing or destroyed mesh reads as
            // false. IsBungle is the inverse.
            get { return Mesh; }
        }

        public String Name
        {
            get { return _name; }
        }

        public Mesh Mesh
        {
            get { return _mesh;}
            set
            {
                _mesh = value;
                // Name follows the mesh at assignment time only. A later rename of the mesh is not
                // picked up.
                _name = _mesh.name;
            }
        }


        public String SocialLink
        {
            get { return _socialLink; }
        }

        public bool IsBungle
        {
            get { return !_mesh; }
        }
    }
}
