/*
 * Passes a behaviour's GameObject name to a Java object's setGameObjectName method; Unlink passes
 * null there instead.
 */
using UnityEngine;

namespace Hive {
    public static class UnityMessageUtility {
        public static void Link(AndroidJavaObject javaObject, MonoBehaviour behaviour) {
            javaObject.Call("setGameObjectName", behaviour.gameObject.name);
        }

        public static void Unlink(AndroidJavaObject javaObject) {
            javaObject.Call("setGameObjectName", null);
        }
    }
}
