/*
 * The Java-facing side of an LLAndroidCallback: a proxy handed to a Java plug-in, which calls
 * onInvoke with no value or one value, passed on to the held delegate at once (negative delay) or
 * after the delay.
 */
using System;
using UnityEngine;

public class LLAndroidJavaCallback : AndroidJavaProxy
{
    private readonly LLAndroidCallback callback = new LLAndroidCallback();

    private LLAndroidJavaCallback() : base("com.lllibset.LLAndroidJavaCallback") {
    }

    public static LLAndroidJavaCallback ProxyCallback(Delegate proxyCallback, float t) {

        var result = new LLAndroidJavaCallback();
        result.callback.Setup(proxyCallback, t);
        return result;
    }

    void onInvoke() {
        callback.DynamicInvoke();
    }

    void onInvoke(object value) {
        callback.DynamicInvoke(value);
    }
}
