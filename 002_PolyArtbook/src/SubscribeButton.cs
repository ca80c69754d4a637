/*
 * The gallery subscribe button adds nothing to ScaleButton's behaviour.
 */
using UnityEngine;

using Go = Tween.Go;
using Ease = Tween.Ease;

public class SubscribeButton : ScaleButton {
    private void Start () {
    }
}
