/*
 * Drives the painting game's scenes through the simulated engine. It covers opening a painting
 * from the gallery, dropping belt pieces onto the puzzle, the result and settings screens, the
 * tutorial, scene transitions, sound muting and pause notifications. Scene contents come from the
 * Scenes helpers, which register builders with EngineHost. Tests then feed touches, advance frames
 * or seconds, and read back scene roots, saved MeshStateData and Player fields. OpenPainting holds
 * the shared route into a painting: register Gallery, Gameplay and Result, load Gallery, switch to
 * Gameplay with the artwork, and wait until Gallery is gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hive;
using Hive.IO.StorageFiles;
using PolyArtbook;
using PolyArtbook.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Button = PolyArtbook.Button;
using SceneManager = Hive.SceneManager;

public class ScenesTests
{
    /// <summary>
    /// A scene root whose in and out animations finish only when a test invokes the stored In or
    /// Out callback. Each call is logged in order, so tests can check when OnLoaded runs relative
    /// to AnimateIn and can hold a transition mid-animation.
    /// </summary>
    private class ManualRoot : SceneScreen, ISelfAnimatible
    {
        public readonly List<string> Log = new List<string>();
        public Action In, Out;

        public override void OnLoaded(object data) { Log.Add("OnLoaded " + data); }
        public void AnimateIn(Action onCompleted) { Log.Add("AnimateIn"); In = onCompleted; }
        public void AnimateOut(Action onCompleted) { Log.Add("AnimateOut"); Out = onCompleted; }
    }

    private static Gameplay OpenPainting(ArtworkData art, MeshStateData state = null)
    {
        Scenes.Plain("Gallery");
        Scenes.Gameplay();
        Scenes.Result();
        SceneManager.Instance.LoadScene(new SelfAnimatibleInTransition("Gallery"));
        EngineHost.RunFrames(3);

        // MeshStateData may be null for a fresh painting. When one is given, as in the retry test,
        // its progress decides which pieces the belt receives.
        Gameplay.Switch(Scenes.Loaded("Gallery"), new Gameplay.Data { ArtworkData = art, MeshStateData = state });
        EngineHost.RunSeconds(3);
        // The switch must have unloaded Gallery within the three seconds, so later steps never run
        // with both scenes present.
        Assert.False(Scenes.Loaded("Gallery").IsValid());
        return Scenes.RootOf<Gameplay>("Gameplay");
    }

    [Fact]
    public void Painting_FillsBelt_PlacesPieces_AndOpensResult_ThenGallery()
    {
        EngineHost.Reset();
        App.Launch();
        var player = StorageFileSingleton<Player>.Instance;
        player.TutorialIsShown = true;
        player.GameIsRated = true;
        org.hive.foundation.haptic.HapticFeedback.Calls.Clear();

        var gameplay = OpenPainting(Scenes.Artwork("Art1", 2));

        // Artwork("Art1", 2) numbers its triangles 1 and 2 through the normals' x. Each belt piece
        // mesh holds its triangle's three vertices plus four more.
        Assert.Equal(new[] { 1, 2 }, gameplay.Belt.Polygons.Select(p => p.Idx).OrderBy(i => i));
        Assert.All(gameplay.Belt.Polygons, p => Assert.Equal(3 + 4, p.Mesh.vertexCount));

        var first = gameplay.Belt.Polygons.First(p => p.Idx == 1);
        // Dropped 300 units to the right of its target, the piece is rejected. An error haptic
        // fires, the belt keeps both pieces, the piece returns to within 5 units of its belt
        // position, and polygon 1's progress stays 0.
        App.DropAt(first, gameplay.Puzzle.GetWorldIncenter(1) + new Vector2(300, 0));
        EngineHost.RunSeconds(2);
        Assert.Equal("notification Error", org.hive.foundation.haptic.HapticFeedback.Calls.Last());
        Assert.Equal(2, gameplay.Belt.Count);
        Assert.True(Vector2.Distance(first.transform.localPosition, first.Position) < 5);
        Assert.Equal(0f, gameplay.GetData().MeshStateData.Progress[0]);

        // Dropped on its incenter, the piece is placed and destroyed. Unity's overloaded == makes
        // a destroyed object compare equal to null, which is why the check is first == null rather
        // than Assert.Null.
        App.DropAt(first, gameplay.Puzzle.GetWorldIncenter(1));
        EngineHost.RunFrame();
        Assert.True(first == null);
        Assert.Equal(1, gameplay.Belt.Count);
        Assert.Equal(new[] { 1f, 0f }, gameplay.Puzzle.GetProgress());
        Assert.Equal(new[] { 1f, 0f }, gameplay.GetData().MeshStateData.Progress);

        // Pausing saves the progress, so the file for "Art1" already holds the placed piece.
        EngineHost.Pause(true);
        Assert.Equal(new[] { 1f, 0f }, Serializable<MeshStateData>.Load("Art1").Progress);
        EngineHost.Pause(false);

        App.DropAt(gameplay.Belt.Polygons[0], gameplay.Puzzle.GetWorldIncenter(2));
        EngineHost.RunSeconds(2);
        var result = Scenes.RootOf<ResultScreen>("Result");
        Assert.NotNull(result);
        // Finishing during play leaves Retry hidden, whereas a painting opened already finished
        // shows it.
        Assert.False(Scenes.Get<Button>(result, "_retryButton").gameObject.activeSelf);
        Assert.Equal(1, player.FinishedCount);
        // The last piece sent a wave over the whole picture.
        Assert.Equal(900 * Mathf.Sqrt(2), gameplay.Puzzle.GetComponent<MeshRenderer>().sharedMaterial.GetFloat("_Progress"), 2);

        // Closing Result returns to Gallery and unloads both Gameplay and Result; the save then
        // has both polygons at 1.
        Scenes.Tap(Scenes.Get<Button>(result, "_closeButton"));
        EngineHost.RunSeconds(2);
        Assert.NotNull(Scenes.RootOf<SceneScreen>("Gallery"));
        Assert.False(Scenes.Loaded("Gameplay").IsValid());
        Assert.False(Scenes.Loaded("Result").IsValid());
        Assert.Equal(new[] { 1f, 1f }, Serializable<MeshStateData>.Load("Art1").Progress);
    }

    [Fact]
    public void BackButton_SavesProgress_AndSwitchesToGallery_ThoughTheLastPieceIsDegenerate()
    {
        EngineHost.Reset();
        App.Launch();
        StorageFileSingleton<Player>.Instance.TutorialIsShown = true;
        var art = Scenes.Artwork("Art2", 3);
        var vertices = art.Mesh.vertices;
        // Vertices 6 to 8 form the third triangle. Moving 7 and 8 onto 6 gives polygon 3 zero
        // area.
        vertices[7] = vertices[8] = vertices[6];
        art.Mesh.vertices = vertices;
        var gameplay = OpenPainting(art);

        App.DropAt(gameplay.Belt.Polygons.First(p => p.Idx == 2), gameplay.Puzzle.GetWorldIncenter(2));
        Scenes.Tap(gameplay.BackButton);
        EngineHost.RunSeconds(2);

        Assert.NotNull(Scenes.RootOf<SceneScreen>("Gallery"));
        Assert.False(Scenes.Loaded("Gameplay").IsValid());
        // The placed piece is saved as 1 and both others as 0, the degenerate one included.
        Assert.Equal(new[] { 0f, 1f, 0f }, Serializable<MeshStateData>.Load("Art2").Progress);

        // The painting left, a pause saves it no more.
        System.IO.File.Delete(HiveFoundation.Instance.InternalStoragePath + "/Art2.sav");
        // The save file is deleted first, so any save made on this pause would bring it back;
        // IsExists being false shows that none was made.
        EngineHost.Pause(true);
        Assert.False(MeshStateData.IsExists("Art2"));
    }

    [Fact]
    public void FinishedPainting_OpensResultAtOnce_AndRetryStartsItAfresh()
    {
        EngineHost.Reset();
        App.Launch();
        StorageFileSingleton<Player>.Instance.TutorialIsShown = true;
        // The retry confirmation needs a MessageDialog scene, which App.Launch does not register.
        EngineHost.Scenes["MessageDialog"] = () =>
        {
            var dialog = Scenes.Root<MessageDialog>("MessageDialog");
            var content = Scenes.Child<RectTransform>(dialog, "Content");
            Scenes.Set(dialog, "_content", content);
            foreach (var label in new[] { "_message", "_okButtonLabel", "_cancelButtonLabel" })
                Scenes.Set(dialog, label, Scenes.Child<TextLabel>(content, label));
            Scenes.Set(dialog, "_okButton", Scenes.Button<Button>(content, "Ok", new Vector3(-200, -750, 0)));
            Scenes.Set(dialog, "_cancelButton", Scenes.Button<Button>(content, "Cancel", new Vector3(200, -750, 0)));
        };
        var art = Scenes.Artwork("Art4", 2);
        // Both polygons are already done, so the painting opens finished. The belt is empty and
        // Result appears at once with Retry shown.
        var state = MeshStateData.Create(art);
        state.Progress = new[] { 1f, 1f };

        var gameplay = OpenPainting(art, state);
        var result = Scenes.RootOf<ResultScreen>("Result");
        Assert.Equal(0, gameplay.Belt.Count);
        Assert.True(Scenes.Get<Button>(result, "_retryButton").gameObject.activeSelf);

        // Retry asks for confirmation. Tapping OK closes Result and resets the same state object's
        // progress to zeros. It also refills the belt with both pieces and turns the puzzle's
        // gesture collider back on.
        Scenes.Tap(Scenes.Get<Button>(result, "_retryButton"));
        EngineHost.RunSeconds(1);
        Scenes.Tap(Scenes.Get<Button>(Scenes.RootOf<MessageDialog>("MessageDialog"), "_okButton"));
        EngineHost.RunSeconds(1);

        Assert.False(Scenes.Loaded("Result").IsValid());
        Assert.Equal(2, gameplay.Belt.Count);
        Assert.Equal(new[] { 0f, 0f }, state.Progress);
        Assert.True(gameplay.PuzzleGestureTarget.Collider.enabled);

        // Three more seconds pass before the Back button is expected to be active and to lead back
        // to Gallery.
        EngineHost.RunSeconds(3);
        Assert.True(gameplay.BackButton.gameObject.activeSelf);
        Scenes.Tap(gameplay.BackButton);
        EngineHost.RunSeconds(2);
        Assert.NotNull(Scenes.RootOf<SceneScreen>("Gallery"));
    }

    [Fact]
    public void Tutorial_LeadsThroughDropAndZoom_ThenIsMarkedShown()
    {
        EngineHost.Reset();
        App.Launch();
        var player = StorageFileSingleton<Player>.Instance;
        var gameplay = OpenPainting(Scenes.Artwork("Art3", 2));

        // On a fresh player TutorialIsShown is false, so the tutorial appears and the puzzle's
        // gesture collider is off, leaving only dropping possible.
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Tutorial>());
        Assert.False(gameplay.PuzzleGestureTarget.Collider.enabled);

        App.DropAt(gameplay.Belt.Polygons.First(p => p.Idx == 1), gameplay.Puzzle.GetWorldIncenter(1));
        EngineHost.RunFrame();
        // After the drop the tutorial moves on to zooming: the puzzle collider turns on and the
        // remaining belt piece's collider turns off.
        Assert.True(gameplay.PuzzleGestureTarget.Collider.enabled);
        Assert.False(gameplay.Belt.Polygons[0].Collider.enabled);

        var phases = new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Moved, TouchPhase.Ended };
        for (int i = 0; i < phases.Length; i++)
        {
            var phase = phases[i];
            // spread is 100, 150, 200 and 200 over the four frames, so the two fingers around x
            // 500 go from 200 to 300 to 400 units apart, a pinch-out. Both touches are replaced
            // each frame.
            var spread = 100 + 50 * Math.Min(i, 2);
            EngineHost.Touches.Clear();
            EngineHost.Touches.Add(new Touch { fingerId = 1, position = new Vector2(500 - spread, 900), phase = phase });
            EngineHost.Touches.Add(new Touch { fingerId = 2, position = new Vector2(500 + spread, 900), phase = phase });
            EngineHost.RunFrame();
        }
        EngineHost.RunSeconds(1);

        // Completing the pinch marks the tutorial shown, gives the belt piece its collider back
        // and removes the tutorial object.
        Assert.True(player.TutorialIsShown);
        Assert.True(gameplay.Belt.Polygons[0].Collider.enabled);
        Assert.Null(UnityEngine.Object.FindObjectOfType<Tutorial>());
    }

    [Fact]
    public void Settings_SwitchesChangePlayerAndSound_AndCloseHandsBack()
    {
        EngineHost.Reset();
        Scenes.Settings();
        var player = StorageFileSingleton<Player>.Instance;
        // Shadows are switched on first, so the eco-mode tap has a shader keyword to clear.
        Polygon.SetGlobalShadow(true);
        var closed = 0;

        Settings.Show(scene => closed++);
        EngineHost.RunSeconds(1);
        var settings = Scenes.RootOf<Settings>("Settings");

        // One tap each flips music, sound and eco mode. The player flags and the SoundManager
        // mutes change together, and eco mode disables DRAW_SHADOW.
        Scenes.Tap(Scenes.Get<SelectScaleButton>(settings, "_musicButton"));
        Scenes.Tap(Scenes.Get<SelectScaleButton>(settings, "_soundButton"));
        Scenes.Tap(Scenes.Get<SelectScaleButton>(settings, "_ecoModeButton"));
        Assert.False(player.BgmEnabled);
        Assert.True(SoundManager.Instance.MuteMusic);
        Assert.False(player.SfxEnabled);
        Assert.True(SoundManager.Instance.MuteSfx);
        Assert.True(player.EcoMode);
        Assert.False(Shader.IsKeywordEnabled("DRAW_SHADOW"));

        // A second tap on the music switch turns it back on and unmutes music.
        Scenes.Tap(Scenes.Get<SelectScaleButton>(settings, "_musicButton"));
        Assert.True(player.BgmEnabled);
        Assert.False(SoundManager.Instance.MuteMusic);

        // The privacy button opens the policy URL, which EngineHost records in OpenedUrls.
        Scenes.Tap(Scenes.Get<Button>(settings, "_privacyButton"));
        Assert.Equal(Const.PrivacyPolicyUrl, EngineHost.OpenedUrls.Last());

        // Close calls the callback given to Settings.Show exactly once and unloads the Settings
        // scene.
        Scenes.Tap(Scenes.Get<Button>(settings, "_closeButton"));
        EngineHost.RunSeconds(1);
        Assert.Equal(1, closed);
        Assert.False(Scenes.Loaded("Settings").IsValid());
    }

    [Fact]
    public void GalleryMenu_HidesGalleryUnderSettings_AndClosingShowsItAgain()
    {
        EngineHost.Reset();
        App.Launch();
        WidgetsTests.GalleryScene(new List<ArtworkData> { Scenes.Artwork("Art5", 2) });
        EngineHost.Resources["Prefabs/Gallery/NoWorksMessage"] = () => new GameObject("NoWorksMessage");
        Scenes.Settings();
        SceneManager.Instance.LoadScene(new SelfAnimatibleInTransition("Gallery"));
        EngineHost.RunSeconds(2);
        var gallery = Scenes.RootOf<Gallery>("Gallery");

        // The menu button opens Settings and deactivates the gallery root rather than unloading
        // it; closing Settings activates the root again.
        Scenes.Tap(Scenes.Get<ScaleButton>(gallery, "_menuButton"));
        EngineHost.RunSeconds(2);
        Assert.False(gallery.gameObject.activeSelf);
        var settings = Scenes.RootOf<Settings>("Settings");

        Scenes.Tap(Scenes.Get<Button>(settings, "_closeButton"));
        EngineHost.RunSeconds(2);
        Assert.True(gallery.gameObject.activeSelf);
        Assert.False(Scenes.Loaded("Settings").IsValid());
    }

    [Fact]
    public void InTransition_AnimatesRootThenHandsData_AndFinishesOnlyOnCallback()
    {
        EngineHost.Reset();
        EngineHost.Scenes["Manual"] = () => Scenes.Root<ManualRoot>("Manual");
        var completed = new List<string>();
        // 42 is the scene data, which reaches OnLoaded only after AnimateIn has been called.
        var transition = new SelfAnimatibleInTransition("Manual", 42);
        transition.Completed += scene => completed.Add(scene.name);

        SceneManager.Instance.LoadScene(transition);
        EngineHost.RunFrames(5);
        var root = Scenes.RootOf<ManualRoot>("Manual");
        Assert.Equal(new[] { "AnimateIn", "OnLoaded 42" }, root.Log);
        // Until the root invokes its In callback, the transition stays in Animation and Completed
        // has not fired.
        Assert.Equal(SceneTransition.TransitionState.Animation, transition.State);
        Assert.Empty(completed);

        root.In();
        EngineHost.RunFrame();
        // The loaded scene is named "Manual_01", which Scenes.Loaded still matches for "Manual"
        // through the "Manual_" prefix.
        Assert.Equal(new[] { "Manual_01" }, completed);
    }

    [Fact]
    public void SequentialSwitch_LoadsNewSceneOnlyAfterOldRootAnimatedOut()
    {
        EngineHost.Reset();
        EngineHost.Scenes["Manual"] = () => Scenes.Root<ManualRoot>("Manual");
        Scenes.Plain("Other");
        SceneManager.Instance.LoadScene(new SelfAnimatibleInTransition("Manual"));
        EngineHost.RunFrames(3);
        var root = Scenes.RootOf<ManualRoot>("Manual");
        root.In();
        EngineHost.RunFrames(2);

        // Sequentially, Other is not loaded while Manual's root is still animating out. Calling
        // Out lets Manual unload and Other load.
        SceneManager.Instance.SwitchScene(new SelfAnimatibleOutTransition(root.gameObject.scene), new SelfAnimatibleInTransition("Other"), SceneManager.TransitionType.Sequentially);
        EngineHost.RunFrames(5);
        Assert.False(Scenes.Loaded("Other").IsValid());
        Assert.True(Scenes.Loaded("Manual").isLoaded);

        root.Out();
        EngineHost.RunFrames(5);
        Assert.True(Scenes.Loaded("Other").isLoaded);
        Assert.False(Scenes.Loaded("Manual").IsValid());
    }

    [Fact]
    public void SoundManager_MutedEffectsAreSkipped_MutedMusicKeepsItsTrack()
    {
        EngineHost.Reset();
        var sound = SoundManager.Instance;
        // Muted music still plays on the first AudioSource with mute set, so its track is kept for
        // unmuting.
        sound.MuteMusic = true;
        sound.PlayMusic("Audio/BGM/millions_of_pixels");
        sound.MuteSfx = true;
        // An effect played while MuteSfx is on is skipped, so the second source's one-shots hold
        // only Ready.
        sound.PlaySfx(SFX.Wrong);
        sound.MuteSfx = false;
        sound.SfxVolume = 0.8f;
        sound.PlaySfx(SFX.Ready);

        var sources = sound.GetComponents<AudioSource>();
        Assert.True(sources[0].mute);
        Assert.True(sources[0].isPlaying);
        Assert.Equal(new[] { sound.GetClip(SFX.Ready) }, sources[1].PlayedOneShots);
    }

    [Fact]
    public void AppPause_SchedulesOneComeBackNotification_ResumeCancelsIt()
    {
        EngineHost.Reset();
        App.Launch();
        var calls = org.hive.foundation.notifications.LocalNotifications.Calls;
        calls.Clear();

        // Pause schedules, resume cancels all, and the repeated pause without a resume schedules
        // nothing more. Four pause events therefore give three calls.
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        EngineHost.Pause(true);
        EngineHost.Pause(true);

        Assert.Equal(new[] { "schedule", "cancelAll", "schedule" }, calls.Select(c => c.Split(' ')[0]));
        Assert.StartsWith("schedule Notify.Hello Come back to our game!", calls[0]);
    }
}
