/*
 * The spinner a WaitButton shows while it waits; Layer moves it and its children to a layer.
 */
using UnityEngine;

public class ButtonWaiter : MonoBehaviour
{
    public int Layer
    {
        get { return gameObject.layer; }
        set
        {
            foreach (var child in GetComponentsInChildren<Transform>(true))
            {
                child.gameObject.layer = value;
            }
        }
    }
}
