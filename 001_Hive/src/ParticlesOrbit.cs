/*
 * Pulls the particles toward its marker with the given strength while enabled.
 */
using UnityEngine;

public class ParticlesOrbit : MonoBehaviour
{
    public float Strength;
}
