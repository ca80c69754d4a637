/*
 * The gallery subscribe button: its press opens the subscription offer.
 */
using PolyArtbook;
using UnityEngine;

public class SubscribeButton : ScaleButton {
    private void Start () {
        OnPressed += (sender, args) => SubscribeDialog.Show(SubscribeDialog.Type.Default);
    }
}
