/*
 * Loads a ScriptableObject of type T from Resources at folder/fileName. It logs on success and
 * throws FileNotFoundException when nothing loads or the asset is of another type.
 */
using System.IO;

using UnityEngine;


namespace Hive.Helpers
{
    public static class ScriptableObjectHelper
    {
        public static T LoadOrCreate<T>(string folder, string fileName) where T : ScriptableObject
        {
            string path = string.Format("{0}/{1}", folder, fileName);

            var ins = Resources.Load(path) as T;

            if (ins != null)
            {
                Debug.Log("An instance of " + typeof(T) + " was loaded.");

                return ins;
            }

            throw new FileNotFoundException(typeof(T) + " not found at " + path);
        }
    }
}
