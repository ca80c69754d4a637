/*
 * One page of the gallery's banner row.
 */
using UnityEngine;

namespace PolyArtbook
{
	public class Banner : MonoBehaviour
	{
	}
}
