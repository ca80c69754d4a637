/*
 * The gallery subscribe button adds nothing to ScaleButton's behaviour.
 */
using UnityEngine;

public class SubscribeButton : ScaleButton {
    private void Start () {
    }
}
