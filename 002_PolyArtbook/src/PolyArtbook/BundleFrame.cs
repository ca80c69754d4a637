/*
 * The gallery tile that stands for an artwork bundle.
 */
using UnityEngine;

namespace PolyArtbook
{
	public class BundleFrame : MonoBehaviour
	{
		public static BundleFrame Create(Transform parent)
		{
			return Instantiate(Resources.Load<BundleFrame>("Prefabs/Gallery/BundleFrame"), parent);
		}
	}
}
