/*
 * Single-method contract that maps one Unity Vector2 position to another; IInputSource holds it in
 * its CoordinatesRemapper property.
 */
using UnityEngine;

namespace TouchScript.InputSources
{
    public interface ICoordinatesRemapper
    {
        /// <summary>
        /// Remaps input coordinates from screen space to internal touch coordinates.
        /// </summary>
        /// <param name="input">Input coordinates.</param>
        /// <returns>Remapped coordinates.</returns>
        Vector2 Remap(Vector2 input);
    }
}
