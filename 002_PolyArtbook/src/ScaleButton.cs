/*
 * A button that bounces in when touched. PressRequirement, when set, must answer true for a
 * press to be raised.
 */
using System;
using UnityEngine;

public class ScaleButton : PolyArtbook.Button
{
    public Func<bool> PressRequirement;

    protected virtual void Awake()
    {
    }

    protected override void OnTouchDown()
    {
        transform.BounceInner();
    }

    protected override void Press()
    {
        if (PressRequirement == null || PressRequirement())
        {
            base.Press();
        }
    }
}
