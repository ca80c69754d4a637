/*
 * A screen root that renders through the game's world camera at zero plane distance once it
 * starts.
 */
using UnityEngine;

namespace Hive
{
    public class SceneScreen : RootObject
    {
        protected override void Start()
        {
            base.Start();

            Canvas.worldCamera = Game.Instance.WorldCamera;
            Canvas.planeDistance = 0;
        }
    }
}
