/*
 * Does the engine's part at start: the first scene holds the AppDelegate object, frames run, the
 * app is paused, resumed and quit, and what the game did is printed. The persistent data folder
 * lies beside the program, so what one run saves the next reads back.
 */
using System;
using System.IO;
using Hive;
using Hive.IO.StorageFiles;
using PolyArtbook.Serialization;
using UnityEngine;
using Notifications = org.hive.foundation.notifications.LocalNotifications;

public static class Program
{
    public static void Main()
    {
        EngineHost.PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        // Scenes are engine assets that the repository does not hold: the splash scene is empty here.
        EngineHost.Scenes["Splash"] = () => { };

        var foundation = HiveFoundation.Instance;
        foundation.Launch += () => Console.WriteLine("Launch");
        foundation.Resume += () => Console.WriteLine("Resume");
        foundation.SeanceStart += () => Console.WriteLine("SeanceStart");
        foundation.Pause += () => Console.WriteLine("Pause");
        foundation.Quit += () => Console.WriteLine("Quit");
        Hive.InAppPurchases.InAppPurchases.SubscriptionsChanged += active => Console.WriteLine("store answered, active subscriptions: " + active.Length);

        new GameObject("AppDelegate").AddComponent<AppDelegate>();
        Console.WriteLine("host built and run: " + foundation.Started);
        Console.WriteLine("foundation native start: " + org.hive.foundation.Foundation.Started);
        Console.WriteLine("Facebook initialised: " + Facebook.Unity.FB.IsInitialized);
        Console.WriteLine("Fabric started: " + Fabric.Runtime.Fabric.Started);
        Console.WriteLine("AppsFlyer initialised: " + (com.lllibset.LLAppsflyerManager.LLAppsflyerManager.DevKey != null));
        Console.WriteLine("AppLovin initialised: " + com.lllibset.LLAppLovinManager.LLAppLovinManager.Initialized);
        Console.WriteLine("storage path: " + foundation.InternalStoragePath);
        Console.WriteLine("sessions so far: " + StorageFileSingleton<Player>.Instance.VeltanoAnalyticsData.AppSessionsCount);

        EngineHost.RunFrames(30);
        for (int i = 0; i < UnityEngine.SceneManagement.SceneManager.sceneCount; i++)
        {
            Console.WriteLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetSceneAt(i).name);
        }
        Console.WriteLine("language: " + SmartLocalization.LanguageManager.Instance.LoadedLanguage);

        EngineHost.Pause(true);
        var saved = new FileInfo(Path.Combine(foundation.InternalStoragePath, "Player.json"));
        Console.WriteLine("progress saved: " + saved.Exists + " at " + saved.LastWriteTimeUtc.ToString("HH:mm:ss"));
        EngineHost.Pause(false);
        EngineHost.Quit();
        foreach (var call in Notifications.Calls)
        {
            Console.WriteLine("notification: " + call);
        }
    }
}
