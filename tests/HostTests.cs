/*
 * Host (issue 5): the launch through AppDelegate and the host builder, pause and resume with their
 * seances and join points, storage files kept across launches, MeshStateData per artwork, the JSON
 * serializer's strings and the video recorder's camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using Hive;
using Hive.Ads;
using Hive.AopParadigm;
using Hive.Async;
using Hive.Impl.AopParadigm.JoinPoints.Ads;
using Hive.Impl.AopParadigm.JoinPoints.Foundation;
using Hive.IO.StorageFiles;
using Hive.IO.Storages.PlatformFileSystem;
using Hive.Media;
using Hive.Serializers;
using Newtonsoft.Json;
using PolyArtbook.Serialization;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test first calls EngineHost.Reset for a fresh world, then drives the host through
/// EngineHost: frames, pause, resume and quit. Record subscribes to HiveFoundation's six lifecycle
/// events, and each event adds its name to a list. Launch gives that same list to two plugins and a
/// Listener aspect, so host events, plugin runs and join point callbacks land in one log in the
/// order they happen. Relaunch keeps the storage folder across a Reset, so files saved in one
/// launch are read in the next.
/// </summary>
public class HostTests
{
    class Plugin : IHivePlugin, IAopJoinPointsDeclarator
    {
        public List<string> Log;
        public string Name { get; set; }
        public void Run() { Log.Add("run " + Name); }

        // Declares its own definition of the locked launch join point, which must not replace it.
        public IEnumerable<IAopJoinPointDefinition> GetAopJoinPoints() { return new[] { new FakeLaunchJPD() }; }
        public IEnumerable<IAopJoinPointDefinition> GetAopLockedJoinPoints() { return new IAopJoinPointDefinition[0]; }
    }

    class FakeLaunchJPD : JoinPointDefinition<IOnAppLaunchJP>
    {
        /// <summary>
        /// Calls no listener method: if this definition took the place of the host's launch join
        /// point, the Listener's "jp launch" entry would be missing from the logs the tests
        /// compare.
        /// </summary>
        protected override void invokeListener(IOnAppLaunchJP listener, object[] args) { }
    }

    /// <summary>
    /// One aspect that implements several join point interfaces, each writing a "jp" entry. It has
    /// no seance-resume or quit interface, so those raise nothing here. OnRegister logs "register",
    /// which the host test expects before any plugin runs.
    /// </summary>
    class Listener : IAopAspect, IOnAppLaunchJP, IOnAppResumeJP, IOnSeanceStartJP, IOnSeancePauseJP, IOnAdsShowJP
    {
        public List<string> Log;
        public string Id { get { return "test"; } }
        public void OnRegister() { Log.Add("register"); }
        public void OnAppLaunch() { Log.Add("jp launch"); }
        public void OnAppResume() { Log.Add("jp resume"); }
        public void OnSeanceStart() { Log.Add("jp seance start"); }
        public void OnSeancePause() { Log.Add("jp seance pause"); }
        public void OnAdsShow(AdsKind adsKind) { Log.Add("jp ads " + adsKind); }
    }

    /// <summary>
    /// Completion is set by the test itself, so the test decides in which frame the wait may end.
    /// </summary>
    class Operation : IAsyncOperation
    {
        public bool Complete;
        public bool IsComplete() { return Complete; }
    }

    class Waiter : MonoBehaviour
    {
        public bool Done;
        public IEnumerator Wait(IAsyncOperation operation)
        {
            // Done is set only once the foundation's wait yields back, so Done shows when
            // WaitOperations ended.
            yield return HiveFoundation.Instance.WaitOperations(operation);
            Done = true;
        }
    }

    static List<string> Record(HiveFoundation foundation)
    {
        var log = new List<string>();
        foundation.Launch += () => log.Add("Launch");
        foundation.Resume += () => log.Add("Resume");
        foundation.Pause += () => log.Add("Pause");
        foundation.SeanceStart += () => log.Add("SeanceStart");
        foundation.SeanceResume += () => log.Add("SeanceResume");
        foundation.SeancePause += () => log.Add("SeancePause");
        return log;
    }

    static List<string> Launch()
    {
        // The events are subscribed before BuildAndRun, so the Launch, Resume and SeanceStart
        // events raised during the run are caught in the same list the plugins and Listener write
        // to.
        var log = Record(HiveFoundation.Instance);
        HiveFoundation.CreateHost()
            .AddPlugin(new Plugin { Name = "A", Log = log })
            .AddPlugin(new Plugin { Name = "B", Log = log })
            .AddAopAspects(new Listener { Log = log })
            .BuildAndRun();
        return log;
    }

    // A later run of the app: the same storage folder, a new world.
    static void Relaunch()
    {
        // The path is read before Reset and written back after it, so files saved before the
        // relaunch are found again under the same folder.
        string path = EngineHost.PersistentDataPath;
        EngineHost.Reset();
        EngineHost.PersistentDataPath = path;
    }

    static string PlayerFile
    {
        // Worked out again on each read, from the current foundation's internal storage path.
        get { return Path.Combine(HiveFoundation.Instance.InternalStoragePath, "Player.json"); }
    }

    [Fact]
    public void AppDelegate_LaunchesOnceThroughTheHostAndOpensSplash()
    {
        EngineHost.Reset();
        Scenes.Plain("Splash");
        // Both flags are cleared so the asserts below show that this launch set them, not an
        // earlier test.
        org.hive.foundation.Foundation.Started = false;
        Fabric.Runtime.Fabric.Started = false;
        var log = Record(HiveFoundation.Instance);

        new GameObject("AppDelegate").AddComponent<AppDelegate>();
        // A second delegate: the single Launch in the log shows that only one of them starts the
        // host.
        new GameObject("AppDelegate").AddComponent<AppDelegate>();
        EngineHost.RunFrames(3);

        Assert.Equal(new[] { "Launch", "Resume", "SeanceStart" }, log);
        Assert.True(HiveFoundation.Instance.NativeStarted);
        Assert.True(org.hive.foundation.Foundation.Started);
        Assert.True(FB.IsInitialized);
        Assert.True(Fabric.Runtime.Fabric.Started);
        // Music is muted exactly when the saved player has background music turned off.
        Assert.Equal(!StorageFileSingleton<Player>.Instance.BgmEnabled, SoundManager.Instance.MuteMusic);
        Assert.True(Scenes.Loaded("Splash").isLoaded);
    }

    [Fact]
    public void Host_RegistersAspectsRunsPluginsInOrderThenLaunches()
    {
        EngineHost.Reset();

        var log = Launch();

        // Aspects register first, then plugins run in the order they were added, and each
        // lifecycle event comes just before its join point callback.
        Assert.Equal(new[] { "register", "run A", "run B", "Launch", "jp launch", "Resume", "jp resume", "SeanceStart", "jp seance start" }, log);
    }

    [Fact]
    public void Aop_AdviceReachesOnlyListenersOfItsJoinPoint()
    {
        EngineHost.Reset();
        var log = Launch();
        // Cleared so that only entries from the two advice calls below remain.
        log.Clear();

        OnAdsShowJPA.OnAdsShow(AOP.AdviceAds, AdsKind.Banner);
        // Quit advice reaches no listener here, because Listener has no quit join point, so only
        // the ads entry is expected.
        OnAppQuitJPA.OnAppQuit(AOP.AdviceFoundation);

        Assert.Equal(new[] { "jp ads Banner" }, log);
    }

    [Fact]
    public void Pause_RaisesSeancePauseAndSavesThePlayer()
    {
        EngineHost.Reset();
        var log = Launch();
        StorageFileSingleton<Player>.Instance.FinishedCount = 4;
        log.Clear();

        EngineHost.Pause(true);

        // The seance pause and its join point come before Pause, and the file already holds the
        // count set above, so pausing has saved the player.
        Assert.Equal(new[] { "SeancePause", "jp seance pause", "Pause" }, log);
        Assert.Contains("\"FinishedCount\":4", File.ReadAllText(PlayerFile));
    }

    [Fact]
    public void Quit_SavesThePlayerAndQuitsOnce()
    {
        EngineHost.Reset();
        Launch();
        StorageFileSingleton<Player>.Instance.FinishedCount = 9;
        // The path is taken before Quit, so the file that is read is the one this launch used.
        string file = PlayerFile;
        int quits = 0;
        HiveFoundation.Instance.Quit += () => quits++;

        EngineHost.Quit();

        Assert.Contains("\"FinishedCount\":9", File.ReadAllText(file));
        Assert.Equal(1, quits);
    }

    [Fact]
    public void Resume_ContinuesTheSeanceWithinFiveMinutesAndStartsANewOneAfter()
    {
        EngineHost.Reset();
        var log = Launch();
        EngineHost.Pause(true);
        log.Clear();
        EngineHost.Pause(false);
        // A quick resume continues the seance: SeanceResume instead of SeanceStart, with no jp
        // entry because Listener has no seance-resume interface.
        Assert.Equal(new[] { "Resume", "jp resume", "SeanceResume" }, log);

        EngineHost.Pause(true);
        // Moves the recorded pause time six minutes back, past the five minute limit, so the next
        // resume starts a new seance.
        Scenes.Set(HiveFoundation.Instance, "_lastSeancePauseTime", (DateTime?)DateTime.UtcNow.AddMinutes(-6));
        log.Clear();
        EngineHost.Pause(false);

        Assert.Equal(new[] { "Resume", "jp resume", "SeanceStart", "jp seance start" }, log);
    }

    [Fact]
    public void Player_ChangedValuesAreReadBackInTheNextLaunch()
    {
        EngineHost.Reset();
        Launch();
        StorageFileSingleton<Player>.Instance.TutorialIsShown = true;
        StorageFileSingleton<Player>.Instance.CurrentArtwork = "cat";
        // Pausing saves these values to disk before the relaunch reads them.
        EngineHost.Pause(true);

        Relaunch();
        Launch();

        Assert.True(StorageFileSingleton<Player>.Instance.TutorialIsShown);
        Assert.Equal("cat", StorageFileSingleton<Player>.Instance.CurrentArtwork);
        // SfxEnabled was never changed, so the value loaded in the next launch is still its
        // default.
        Assert.True(StorageFileSingleton<Player>.Instance.SfxEnabled);
    }

    [Fact]
    public void Player_WithoutAReadableFileIsResetToDefault()
    {
        EngineHost.Reset();
        Directory.CreateDirectory(Path.GetDirectoryName(PlayerFile));
        // Unreadable contents are written before the Player singleton is first read, so its load
        // must fail.
        File.WriteAllText(PlayerFile, "{ not json");

        var player = StorageFileSingleton<Player>.Instance;

        Assert.True(player.BgmEnabled);
        Assert.True(player.SfxEnabled);
        Assert.False(player.TutorialIsShown);
    }

    [Fact]
    public void StorageFile_RegisteredDefinitionKeepsABackupThatALaterLaunchFallsBackTo()
    {
        EngineHost.Reset();
        // With KeepPreviousCopy: the first pause saves 1; the second saves 2 and keeps the file
        // holding 1 as a backup. The main file is then broken, so after Relaunch the read falls
        // back to the backup and gives 1.
        var definition = new PlatformFileSystemStorageFileDefinition("Player", typeof(Player), FileSystemStorageScope.Internal, BackupMode.KeepPreviousCopy);
        HiveFoundation.CreateHost().AddStorageFileDefinitions(definition).BuildAndRun();
        StorageFileSingleton<Player>.Instance.FinishedCount = 1;
        EngineHost.Pause(true);
        // The resume between them makes the second Pause(true) a new pause, which saves again.
        EngineHost.Pause(false);
        StorageFileSingleton<Player>.Instance.FinishedCount = 2;
        EngineHost.Pause(true);
        File.WriteAllText(PlayerFile, "broken");

        Relaunch();

        Assert.Equal(1, StorageFileSingleton<Player>.Instance.FinishedCount);
    }

    [Fact]
    public void MeshStateData_IsSavedAndLoadedPerArtwork()
    {
        EngineHost.Reset();
        // The artwork here has 3 entries, so Progress has length 3, and setting index 1 gives [0,
        // 1, 0].
        var artwork = Scenes.Artwork("cat", 3);
        var state = MeshStateData.Create(artwork);
        state.Progress[1] = 1;
        state.History.Add(1);

        state.Save("cat");
        var loaded = MeshStateData.Load("cat");

        Assert.Equal(new[] { 0f, 1f, 0f }, loaded.Progress);
        Assert.Equal(new[] { 1 }, loaded.History);
        // Nothing was saved for "dog", so Load gives null and IsExists is false.
        Assert.Null(MeshStateData.Load("dog"));
        Assert.False(MeshStateData.IsExists("dog"));
    }

    [Fact]
    public void JsonSerializer_WritesStringsWithItsOwnSettings()
    {
        var serializer = new NewtonsoftJsonSerializer(new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

        // The null Name is left out because of the settings given, and Color is written as its r,
        // g, b and a fields.
        Assert.Equal("{\"Tint\":{\"r\":1.0,\"g\":0.0,\"b\":0.0,\"a\":1.0}}", serializer.Serialize(new { Name = (string)null, Tint = Color.red }));
    }

    [Fact]
    public void VideoRecorder_ThatCannotStart_LeavesTheCameraOn()
    {
        EngineHost.Reset();
        var camera = new GameObject("Main Camera").AddComponent<Camera>();

        // StartRecording returns false, and the camera it would have taken over stays enabled.
        Assert.False(camera.gameObject.AddComponent<VideoRecorder>().StartRecording());
        Assert.True(camera.enabled);
    }

    [Fact]
    public void WaitOperations_WaitsUntilEveryOperationIsComplete()
    {
        EngineHost.Reset();
        var waiter = new GameObject("Waiter").AddComponent<Waiter>();
        var operation = new Operation();
        waiter.StartCoroutine(waiter.Wait(operation));

        // Three frames while the operation is incomplete do not end the wait; two frames after it
        // completes do.
        EngineHost.RunFrames(3);
        Assert.False(waiter.Done);
        operation.Complete = true;
        EngineHost.RunFrames(2);

        Assert.True(waiter.Done);
    }
}
