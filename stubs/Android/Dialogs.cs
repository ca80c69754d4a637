/*
 * Stands in for the Java share sheet (org.hive.foundation.dialogs.ShareDialog), which records what
 * was shared and answers the proxy's onComplete with 1 (shared), and for the toasts
 * (org.hive.foundation.toasts.ToastsManager), which records each text shown.
 */
using System.Collections.Generic;
using UnityEngine;

namespace org.hive.foundation.dialogs
{
    public static class ShareDialog
    {
        public class Item
        {
            public string Title;
            public string Text;
            public byte[] ImageData;
        }

        public static readonly List<Item> Shared = new List<Item>();

        public static void shareText(string title, string text, AndroidJavaProxy callback)
        {
            shareTextAndImageData(title, text, null, callback);
        }

        public static void shareTextAndImageData(string title, string text, byte[] data, AndroidJavaProxy callback)
        {
            Shared.Add(new Item { Title = title, Text = text, ImageData = data });
            callback.Invoke("onComplete", new object[] { 1 });
        }
    }
}

namespace org.hive.foundation.toasts
{
    public static class ToastsManager
    {
        public static readonly List<string> Shown = new List<string>();

        public static void showText(string text) { Shown.Add(text); }
    }
}
