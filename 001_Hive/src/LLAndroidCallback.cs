/*
 * Holds a delegate and a delay and invokes the delegate with arguments given at call time. A
 * negative delay calls it at once, and zero or more schedules it through a coroutine on
 * HiveFoundation.Instance, waiting in real time, since the game's time stands still while an ad
 * shows.
 */
using System;
using System.Collections;
using UnityEngine;

public class LLAndroidCallback {

    private Delegate proxyCallback;
    private float time;

    public Delegate ProxyCallback {
        get {
            return proxyCallback;
        }
    }

    public void Setup(Delegate callback, float t) {

        proxyCallback = callback;
        time = t;
    }

    public void DynamicInvoke(params object[] args) {

        if (ProxyCallback != null) {
            if (time >= 0) {
                Hive.HiveFoundation.Instance.StartCoroutine(DynamicInvokeCoroutine(time, args));
            } else {
                ProxyCallback.DynamicInvoke(args);
            }
        }
    }

    IEnumerator DynamicInvokeCoroutine(float time, params object[] args) {
        yield return new WaitForSecondsRealtime(time);
        // Checked again after the wait because Setup may have replaced or cleared the delegate in
        // the meantime.
        if (ProxyCallback != null) {
            ProxyCallback.DynamicInvoke(args);
        }
    }
}
