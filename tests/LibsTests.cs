/*
 * Outside libraries as the game reaches them (issue 3): the language that the launch picks and its
 * messages, and the picture panned by a finger that the host feeds.
 */
using Hive;
using Hive.IO.StorageFiles;
using PolyArtbook;
using PolyArtbook.Serialization;
using SmartLocalization;
using UnityEngine;
using Xunit;
using SceneManager = Hive.SceneManager;

/// <summary>
/// Each test resets the engine host and goes through App.Launch or the LanguageManager, as the game
/// does. The language tests check message text after a launch on a Russian and on a German device,
/// and check that both language files hold every listed key. The picture test loads the gallery,
/// switches to gameplay, then feeds touches frame by frame through EngineHost.Touches and checks
/// the puzzle's local position after each frame.
/// </summary>
public class LibsTests
{
    [Fact]
    public void Launch_PicksRussianOnARussianDevice_ElseEnglish()
    {
        EngineHost.Reset();
        try
        {
            EngineHost.SystemLanguage = SystemLanguage.Russian;
            App.Launch();
            Assert.Equal("Не удалось подключиться к Google Play Store. Проверьте подключение и попробуйте ещё раз.", IapHelper.Messages.CannotConectToStrore);

            EngineHost.Reset();
            // German has no messages of its own in this test, so the launch falls back to English.
            EngineHost.SystemLanguage = SystemLanguage.German;
            App.Launch();
            Assert.Equal("Cannot connect to Google Play Store. Please check your connection and try again.", IapHelper.Messages.CannotConectToStrore);
        }
        finally
        {
            // Runs even when an assert fails, so the language manager is left on English for the
            // tests that follow.
            LanguageManager.Instance.ChangeLanguage("en");
        }
    }

    [Fact]
    public void LanguageFiles_HoldEveryMessageTheGameAsksFor()
    {
        EngineHost.Reset();
        var keys = new[] { "Common.OK", "Common.Yes", "Common.No", "Common.RestartThePuzzle", "Common.VideoIsNotAvailable", "Result.HashtagMessage",
                           "Store.CannotConnect", "Store.NothingToRestore", "Store.PurchasesRestored", "Store.PurchasesNotRestored" };
        foreach (var language in new[] { "ru-RU", "en" })
        {
            LanguageManager.Instance.ChangeLanguage(language);
            // The language that loaded must be the one asked for; otherwise the key checks would
            // read another language's file.
            Assert.Equal(language, LanguageManager.Instance.LoadedLanguage);
            Assert.All(keys, key => Assert.False(string.IsNullOrEmpty(LanguageManager.Instance.GetTextValue(key)), language + " lacks " + key));
        }
    }

    [Fact]
    public void Picture_FollowsAFingerThatTheHostFeeds_AndReportsTheMoveOnRelease()
    {
        EngineHost.Reset();
        App.Launch();
        StorageFileSingleton<Player>.Instance.TutorialIsShown = true;
        Scenes.Plain("Gallery");
        Scenes.Gameplay();
        Scenes.Result();
        SceneManager.Instance.LoadScene(new SelfAnimatibleInTransition("Gallery"));
        EngineHost.RunFrames(3);
        Gameplay.Switch(Scenes.Loaded("Gallery"), new Gameplay.Data { ArtworkData = Scenes.Artwork("Art1", 2) });
        // Three seconds let the transition into gameplay finish before the picture is touched.
        EngineHost.RunSeconds(3);
        var gameplay = Scenes.RootOf<Gameplay>("Gameplay");
        var moved = 0;
        gameplay.PuzzleGestureTarget.OnMoved += () => moved++;
        var puzzle = gameplay.Puzzle.transform;
        var start = puzzle.localPosition;
        // The finger starts on the picture's screen point, taken through the world camera, so the
        // touch lands on the picture.
        Vector2 finger = Game.Instance.WorldCamera.WorldToScreenPoint(puzzle.position);

        // Down, three moves of 20 pixels (the first only begins the pan), up.
        EngineHost.Touches.Add(new Touch { fingerId = 1, position = finger, phase = TouchPhase.Began });
        EngineHost.RunFrame();
        for (int i = 1; i <= 3; i++)
        {
            EngineHost.Touches[0] = new Touch { fingerId = 1, position = finger + new Vector2(20 * i, 0), phase = TouchPhase.Moved };
            EngineHost.RunFrame();
            // Traced: after move 1 (+20) the picture stays at start, after move 2 (+40) it is at
            // start +20, and after move 3 (+60) at start +40, to 3 decimals.
            Assert.Equal(start.x + 20 * (i - 1), puzzle.localPosition.x, 3);
        }
        EngineHost.Touches[0] = new Touch { fingerId = 1, position = finger + new Vector2(60, 0), phase = TouchPhase.Ended };
        EngineHost.RunFrame();
        // OnMoved fires once, on release, not on each move.
        Assert.Equal(1, moved);

        // After release the picture glides on along the same line.
        EngineHost.Touches.Clear();
        EngineHost.RunSeconds(1);
        // With no touches for a second, the picture keeps going in +x beyond 60 pixels, while y
        // stays where it started.
        Assert.True(puzzle.localPosition.x > start.x + 60);
        Assert.Equal(start.y, puzzle.localPosition.y, 3);
    }
}
