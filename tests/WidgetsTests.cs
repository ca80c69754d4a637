/*
 * Drives the game's menus and dialogs end to end on the simulated engine. Scene and resource
 * factories stand in for prefabs, fields are wired by name through Scenes.Set, and taps, drags and
 * EngineHost.RunSeconds move the game on. Each test resets the engine and calls Launch so the game
 * starts with every dialog scene supplied, then registers what else it needs, such as the gallery,
 * the tile prefab or the result screen, before loading or tapping. After each tap the helpers run
 * a second of time so transitions and dialog callbacks finish before anything is asserted. Saved
 * mesh state, the player file and recorded analytics events carry results between steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hive;
using Hive.IO.StorageFiles;
using PolyArtbook;
using PolyArtbook.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Billing = org.hive.billing.Billing;
using Button = PolyArtbook.Button;
using Events = UnityEngine.Analytics.Analytics;
using SceneManager = Hive.SceneManager;

public class WidgetsTests
{
    // A dialog scene: its content, its labels and a row of buttons near the bottom of the screen.
    private static void DialogScene<T>(string name, string[] buttons, params string[] labels) where T : Dialog
    {
        // Registers a factory instead of building now, so the dialog is created only when the game
        // loads the scene by this name. Each button sits 200 units right of the previous one,
        // starting at x = −400 with y = −750, so four buttons land at −400, −200, 0 and 200.
        EngineHost.Scenes[name] = () =>
        {
            var dialog = Scenes.Root<T>(name);
            var content = Scenes.Child<RectTransform>(dialog, "Content");
            // Labels and buttons are children of the content, each stored under the dialog member
            // with the same name, so every name passed must match a member of T.
            Scenes.Set(dialog, "_content", content);
            foreach (var label in labels)
                Scenes.Set(dialog, label, Scenes.Child<TextLabel>(content, label));
            for (int i = 0; i < buttons.Length; i++)
                Scenes.Set(dialog, buttons[i], Scenes.Button<Button>(content, buttons[i], new Vector3(-400 + i * 200, -750, 0)));
        };
    }

    // The game started with ads ready and an unpaid store, every dialog's scene supplied, and the
    // subscription offer that the game makes at start closed.
    private static void Launch()
    {
        MoneyTests.Launch();
        // Recorded analytics events are cleared before the game starts, so events asserted later
        // come only from this launch on.
        Events.Events.Clear();
        DialogScene<MessageDialog>("MessageDialog", new[] { "_okButton", "_cancelButton" }, "_message", "_okButtonLabel", "_cancelButtonLabel");
        DialogScene<SubscribeDialog>("SubscribeDialog", new[] { "_weekButton", "_monthButton", "_yearButton", "_closeButton" });
        DialogScene<OpenPremiumContentDialog>("OpenPremiumContentDialog", new[] { "_videoButton", "_subscribeButton", "_closeButton" });
        DialogScene<SocialDialog>("SocialDialog", new[] { "_followButton", "_closeButton" });
        DialogScene<RateUsDialog>("RateUsDialog", new[] { "_rateButton", "_laterButton" });
        DialogScene<WaitingScreen>("WaitingScreen", new string[0]);
        Scenes.Plain("Gameplay");
        // Two seconds let the start-up subscription offer open before its close button is pressed;
        // tests that expect exactly one report of that offer rely on this close.
        EngineHost.RunSeconds(2);
        Press<SubscribeDialog>("_closeButton");
    }

    /// <summary>
    /// Finds the root component of type T in the named scene; tests treat a non-null result as that
    /// screen being open.
    /// </summary>
    private static T Open<T>(string scene) where T : MonoBehaviour
    {
        return Scenes.RootOf<T>(scene);
    }

    private static void Press<T>(string button) where T : Dialog
    {
        // Dialog scenes are named after their type, so typeof(T).Name finds the scene; the second
        // run afterwards lets the dialog close and pass its answer on.
        Scenes.Tap(Scenes.Get<Button>(Open<T>(typeof(T).Name), button));
        EngineHost.RunSeconds(1);
    }

    private static ArtworkData Art(string name, ArtworkType type = ArtworkType.Free, int locked = 0, string link = null, bool big = false)
    {
        var art = Scenes.Artwork(name, 2);
        art.Type = type;
        art.Locked = locked;
        art.Big = big;
        Scenes.Set(art, "_socialLink", link);
        return art;
    }

    /// <summary>
    /// Marks the state edited and fills every progress entry with one value before saving it under
    /// the artwork name; the gallery test shows that an edited state puts the artwork in My Works
    /// even at progress 0.
    /// </summary>
    private static void Save(ArtworkData art, float progress)
    {
        var state = MeshStateData.Create(art);
        state.Edited = true;
        for (int i = 0; i < state.Progress.Length; i++) state.Progress[i] = progress;
        state.Save(art.Name);
    }

    // The gallery tile prefab: preview, button, frames and the three lock labels.
    private static void TilePrefab()
    {
        // Stored as a factory under the resource path, so each tile created gets a fresh object
        // whose parts are set on the PreviewButton fields by name.
        EngineHost.Resources["Prefabs/Gallery/PreviewButton"] = () =>
        {
            var tile = new GameObject("PreviewButton").AddComponent<RectTransform>();
            var preview = tile.gameObject.AddComponent<PreviewButton>();
            var puzzle = Scenes.Child<Puzzle>(tile, "Puzzle");
            puzzle.GetComponent<MeshRenderer>().sharedMaterial = Resources.Load<Material>("Materials/Puzzle");
            puzzle.Wireframe = Scenes.Child<WireframeView>(puzzle, "Wireframe");
            Scenes.Set(preview, "_puzzle", puzzle);
            var button = new GameObject("Button");
            button.transform.SetParent(tile, false);
            button.AddComponent<CircleCollider2D>();
            Scenes.Set(preview, "_button", button.AddComponent<Button>());
            Scenes.Set(preview, "_frame0", Scenes.Child<LineRenderer>(tile, "Frame0"));
            Scenes.Set(preview, "_frame1", Scenes.Child<LineRenderer>(tile, "Frame1"));
            var labels = Scenes.Child<Transform>(tile, "Labels");
            Scenes.Set(preview, "_labelRoot", labels.gameObject);
            Scenes.Set(preview, "_premiumLabel", Scenes.Child<tk2dSprite>(labels, "Premium"));
            Scenes.Set(preview, "_socialLinkLabel", Scenes.Child<tk2dSprite>(labels, "Social"));
            var video = Scenes.Child<VideoLabel>(labels, "Video");
            Scenes.Set(video, "_label", Scenes.Child<TextLabel>(video, "Count"));
            Scenes.Set(preview, "_videoLabel", video);
            return tile.gameObject;
        };
    }

    private static PreviewButton Tile(ArtworkData art)
    {
        // TilePrefab is registered before PreviewButton.Create; the frame run after SetArtworkData
        // lets the tile set itself up before tests read its labels.
        TilePrefab();
        var tile = PreviewButton.Create(new GameObject("Tiles").transform);
        tile.transform.position = new Vector3(0, 300, 0);
        tile.SetArtworkData(art, true);
        EngineHost.RunFrame();
        return tile;
    }

    private static void PressTile(PreviewButton tile)
    {
        Scenes.Tap(Scenes.Get<Button>(tile, "_button"));
        EngineHost.RunSeconds(1);
    }

    /// <summary>
    /// True while a scene named Gameplay is loaded, which is how tests tell that a tile opened its
    /// painting.
    /// </summary>
    private static bool Painting { get { return Scenes.Loaded("Gameplay").IsValid(); } }

    private static bool Label(PreviewButton tile, string label)
    {
        // Looks up the tile's label member by name and reports whether its object is switched on
        // itself, ignoring its parents.
        return Scenes.Get<Component>(tile, label).gameObject.activeSelf;
    }

    // The "Gallery" scene over a library of the given artworks: a row of three banner pages near the
    // top, the two screen-filling scroll views (My Works laid out by a grid), the tabs, the menu
    // button (top right) and the subscribe button (bottom centre).
    internal static void GalleryScene(List<ArtworkData> arts)
    {
        // The library factory returns the list passed in, so the gallery is built from exactly
        // these artworks in this order.
        EngineHost.Resources["Library/MeshLibrary"] = () =>
        {
            var library = ScriptableObject.CreateInstance<MeshLibrary>();
            Scenes.Set(library, "_artworks", arts);
            return library;
        };
        TilePrefab();
        EngineHost.Scenes["Gallery"] = () =>
        {
            var gallery = Scenes.Root<Gallery>("Gallery");
            gallery.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
            // Both scroll views are stretched over the full 1080 × 1920 gallery with anchors 0..1
            // and a zero size delta; their content spans the width and is anchored at the vertical
            // middle.
            foreach (var view in new[] { "_galleryScrollView", "_myWorksScrollView" })
            {
                var area = Scenes.Child<RectTransform>(gallery, view);
                area.anchorMin = Vector2.zero;
                area.anchorMax = Vector2.one;
                area.sizeDelta = Vector2.zero;
                var scroll = area.gameObject.AddComponent<ScrollView>();
                scroll.content = Scenes.Child<RectTransform>(scroll, "Content");
                scroll.content.anchorMin = new Vector2(0, 0.5f);
                scroll.content.anchorMax = new Vector2(1, 0.5f);
                Scenes.Set(gallery, view, scroll);
            }
            Scenes.Set(gallery, "_myWorksLayoutGroup", Scenes.Get<ScrollView>(gallery, "_myWorksScrollView").content.gameObject.AddComponent<GridLayoutGroup>());
            var row = Scenes.Child<RectTransform>(gallery, "Banners", new Vector3(0, 700, 0));
            row.sizeDelta = new Vector2(1080, 400);
            var pages = row.gameObject.AddComponent<PageSelector>();
            var content = Scenes.Child<RectTransform>(pages, "Pages");
            // The pages content is anchored and pivoted at its left middle, so its
            // anchoredPosition.x is the scroll offset: one page to the left reads −1080, the row's
            // width.
            content.anchorMin = content.anchorMax = content.pivot = new Vector2(0, 0.5f);
            Scenes.Set(pages, "_content", content);
            Scenes.Set(gallery, "_bannerPageSelector", pages);
            Scenes.Set(gallery, "_bannerLayoutGroup", content.gameObject.AddComponent<GridLayoutGroup>());
            Scenes.Set(gallery, "_bannerRectTransform", Scenes.Child<RectTransform>(pages, "Rect"));
            Scenes.Set(gallery, "_banners", new[] { "Subscribe", "Social", "News" }.Select(name => Scenes.Child<Banner>(content, name)).ToArray());
            // The subscribe button is not stored on the gallery; the tests find it by type.
            Scenes.Button<SubscribeButton>(gallery, "Subscribe", new Vector3(0, -900, 0));
            Scenes.Set(gallery, "_toGallery", Scenes.Button<SelectScaleButton>(gallery, "ToGallery", new Vector3(-450, -900, 0)));
            Scenes.Set(gallery, "_toMyWorks", Scenes.Button<SelectScaleButton>(gallery, "ToMyWorks", new Vector3(450, -900, 0)));
            var menu = Scenes.Button<ScaleButton>(gallery, "Menu", new Vector3(450, 850, 0));
            menu.gameObject.AddComponent<tk2dSprite>();
            Scenes.Set(gallery, "_menuButton", menu);
            foreach (var rect in new[] { "_frame", "_top", "_bottom" })
                Scenes.Set(gallery, rect, Scenes.Child<RectTransform>(gallery, rect));
        };
    }

    [Fact]
    public void Gallery_ListsEveryArtwork_MyWorksOnlyTheEdited_AndTabsSwitch()
    {
        EngineHost.Reset();
        Launch();
        // B is big and C premium; B is saved at full progress and D at none, both edited, so My
        // Works should list B and D but not A or C.
        var arts = new List<ArtworkData> { Art("A"), Art("B", big: true), Art("C", ArtworkType.Premium), Art("D") };
        Save(arts[1], 1);
        Save(arts[3], 0);
        GalleryScene(arts);

        SceneManager.Instance.LoadScene(new SelfAnimatibleInTransition("Gallery"));
        EngineHost.RunSeconds(2);

        var opened = Open<Gallery>("Gallery");
        Func<string, PreviewButton[]> tiles = view => Scenes.Get<ScrollView>(opened, view).content.GetComponentsInChildren<PreviewButton>(true);
        Assert.Equal(new[] { "A", "B", "C", "D" }, tiles("_galleryScrollView").Select(t => t.name));
        Assert.Equal(new[] { "B", "D" }, tiles("_myWorksScrollView").Select(t => t.name));
        var gallery = tiles("_galleryScrollView");
        // Only the big tile gets frame lines; frame0 of an ordinary tile has no points.
        Assert.True(gallery[1].HasFrame && Scenes.Get<LineRenderer>(gallery[1], "_frame0").positionCount > 0);
        Assert.Equal(0, Scenes.Get<LineRenderer>(gallery[0], "_frame0").positionCount);
        Assert.True(Label(gallery[2], "_premiumLabel"));
        Assert.False(Label(gallery[0], "_premiumLabel"));

        var toMyWorks = Scenes.Get<SelectScaleButton>(opened, "_toMyWorks");
        var toGallery = Scenes.Get<SelectScaleButton>(opened, "_toGallery");
        // Tab taps are checked at once: selecting one tab must deselect the other without waiting
        // for any frames.
        Scenes.Tap(toGallery);
        Assert.True(toGallery.Selected && !toMyWorks.Selected);
        Scenes.Tap(toMyWorks);
        Assert.True(toMyWorks.Selected && !toGallery.Selected);
        // A second lets the My Works layout settle, after which its two tiles must stand apart.
        EngineHost.RunSeconds(1);

        var myWorks = tiles("_myWorksScrollView");
        Assert.NotEqual(myWorks[0].transform.position, myWorks[1].transform.position);
        // Opening a tile starts the painting and records its artwork as the player's current one.
        PressTile(myWorks[0]);
        Assert.True(Painting);
        Assert.Equal("B", StorageFileSingleton<Player>.Instance.CurrentArtwork);
    }

    [Fact]
    public void Gallery_FingerScrollsToTheLastRow_SwipeTurnsTheBanner_SubscribeOpensTheOffer()
    {
        EngineHost.Reset();
        Launch();
        // Twelve tiles make the list taller than the screen, so the last tile starts below the
        // bottom edge at y = −960, half of 1920.
        GalleryScene(Enumerable.Range(0, 12).Select(i => Art("Art" + i)).ToList());
        SceneManager.Instance.LoadScene(new SelfAnimatibleInTransition("Gallery"));
        EngineHost.RunSeconds(2);
        var gallery = Open<Gallery>("Gallery");

        var pages = Scenes.Get<PageSelector>(gallery, "_bannerPageSelector");
        // A leftward drag of 300 turns the banners by one page.
        Scenes.Drag(pages.transform.position, new Vector2(-300, 0));
        EngineHost.RunSeconds(1);
        Assert.Equal(-1080f, Scenes.Get<RectTransform>(pages, "_content").anchoredPosition.x, 1);

        // The offer opened from the subscribe button is closed again so that the drags below act
        // on the gallery.
        Scenes.Tap(UnityEngine.Object.FindObjectOfType<SubscribeButton>());
        EngineHost.RunSeconds(1);
        Assert.NotNull(Open<SubscribeDialog>("SubscribeDialog"));
        Press<SubscribeDialog>("_closeButton");

        var tiles = Scenes.Get<ScrollView>(gallery, "_galleryScrollView").content.GetComponentsInChildren<PreviewButton>(true);
        var last = tiles.Last();
        Assert.True(last.transform.position.y < -960);
        // The drag starts on a tile but moves 2000 up, so it scrolls rather than taps: no painting
        // opens, and the last tile comes inside the screen's −960..960 range.
        Scenes.Drag(tiles[4].transform.position, new Vector2(0, 2000));
        EngineHost.RunSeconds(1);
        Assert.False(Painting);
        Assert.InRange(last.transform.position.y, -960f, 960f);
        // The drag far past the end is checked without waiting: scrolling stops so that the last
        // tile sits between 0 and 570.
        Scenes.Drag(last.transform.position, new Vector2(0, 3000));
        Assert.InRange(last.transform.position.y, 0f, 570f);

        PressTile(last);
        Assert.True(Painting);
        Assert.Equal(last.name, StorageFileSingleton<Player>.Instance.CurrentArtwork);
    }

    [Fact]
    public void GridMatrix_BigTileTakesTwoByTwo_AndSmallOnesFillTheGapsFirst()
    {
        EngineHost.Reset();
        // Three columns; the second argument is passed as given. Positions read as (column, row):
        // 0 and 1 fill row 0, the big tile 2 takes columns 0–1 of rows 1–2, and the small tiles
        // after it fill the free column 2 down rows 0, 1 and 2, giving three rows in all.
        var matrix = new GridMatrix(3, 2000);
        matrix.AddElement(0, false);
        matrix.AddElement(1, false);
        matrix.AddElement(2, true);
        matrix.AddElement(3, false);
        matrix.AddElement(4, false);
        matrix.AddElement(5, false);

        Assert.Equal(new Point2(0, 0), matrix.GetElementPosition(0));
        Assert.Equal(new Point2(1, 0), matrix.GetElementPosition(1));
        Assert.Equal(new Point2(0, 1), matrix.GetElementPosition(2));
        Assert.Equal(new Point2(2, 0), matrix.GetElementPosition(3));
        Assert.Equal(new Point2(2, 1), matrix.GetElementPosition(4));
        Assert.Equal(new Point2(2, 2), matrix.GetElementPosition(5));
        Assert.Equal(3, matrix.GetNumberOfRows());
    }

    [Fact]
    public void UnlockedTile_OpensPainting()
    {
        EngineHost.Reset();
        Launch();
        PressTile(Tile(Art("Free")));
        Assert.True(Painting);
        Assert.Equal("Free", StorageFileSingleton<Player>.Instance.CurrentArtwork);
    }

    [Fact]
    public void GalleryTile_SecondTapDuringTheSwitch_OpensOnePaintingOnly()
    {
        EngineHost.Reset();
        Launch();
        GalleryScene(new List<ArtworkData> { Art("A") });
        SceneManager.Instance.LoadScene(new SelfAnimatibleInTransition("Gallery"));
        EngineHost.RunSeconds(2);
        var tile = Scenes.Get<ScrollView>(Open<Gallery>("Gallery"), "_galleryScrollView").content.GetComponentsInChildren<PreviewButton>(true)[0];

        // The second tap comes 0.15 seconds into the scene switch that the first tap started;
        // counting every loaded scene whose name starts with Gameplay, exactly one may remain.
        Scenes.Tap(Scenes.Get<Button>(tile, "_button"));
        EngineHost.RunSeconds(0.15f);
        Scenes.Tap(Scenes.Get<Button>(tile, "_button"));
        EngineHost.RunSeconds(2);

        var scenes = Enumerable.Range(0, UnityEngine.SceneManagement.SceneManager.sceneCount).Select(UnityEngine.SceneManagement.SceneManager.GetSceneAt);
        Assert.Single(scenes, scene => scene.isLoaded && scene.name.StartsWith("Gameplay"));
    }

    [Fact]
    public void SocialTile_CancelKeepsTheLock_FollowOpensTheLinkAndUnlocks()
    {
        EngineHost.Reset();
        Launch();
        // An artwork with a social link shows the social lock label.
        var tile = Tile(Art("Social", link: "https://social.example/poly"));
        Assert.True(Label(tile, "_socialLinkLabel"));

        PressTile(tile);
        // Closing the dialog keeps the lock: no painting opens, no mesh state is saved, and after
        // UpdateData the label is still shown.
        Press<SocialDialog>("_closeButton");
        Assert.False(Painting);
        Assert.Null(MeshStateData.Load("Social"));
        tile.UpdateData();
        Assert.True(Label(tile, "_socialLinkLabel"));

        PressTile(tile);
        // Following opens the artwork's link, saves its state as unlocked and opens the painting.
        Press<SocialDialog>("_followButton");
        Assert.Equal("https://social.example/poly", EngineHost.OpenedUrls.Last());
        Assert.True(MeshStateData.Load("Social").Unlocked);
        Assert.True(Painting);
    }

    [Fact]
    public void VideoTile_EachWatchedVideoCountsDown_AndOpensAtZero()
    {
        EngineHost.Reset();
        Launch();
        // locked: 2 asks for two videos; the label shows watched over required, starting at 0/2.
        var tile = Tile(Art("Video", locked: 2));
        var label = Scenes.Get<TextLabel>(Scenes.Get<VideoLabel>(tile, "_videoLabel"), "_label");
        Assert.Equal("0/2", label.Text);

        // With rewarded video switched off, a press shows the localized not-available message
        // instead and counts nothing.
        Hive.PellaVik.AdvertisingManager.Instance.EnableRewardedVideo = false;
        PressTile(tile);
        Assert.Equal(SmartLocalization.LanguageManager.Instance.GetTextValue("Common.VideoIsNotAvailable"), Scenes.Get<TextLabel>(Open<MessageDialog>("MessageDialog"), "_message").Text);
        Press<MessageDialog>("_okButton");
        Assert.Equal("0/2", label.Text);
        // With rewarded video on again, each watched video lowers the saved lock count by one and
        // reports an Ads_is_watch event, and the painting opens only when the count reaches 0.
        Hive.PellaVik.AdvertisingManager.Instance.EnableRewardedVideo = true;

        PressTile(tile);
        Assert.Equal(1, MeshStateData.Load("Video").Locked);
        Assert.Equal("1/2", label.Text);
        Assert.False(Painting);
        Assert.Contains(Events.Events, e => e.Key == "Ads_is_watch");

        PressTile(tile);
        Assert.Equal(0, MeshStateData.Load("Video").Locked);
        Assert.True(Painting);
    }

    [Fact]
    public void PremiumTile_WithVideo_WatchedVideoUnlocksIt()
    {
        EngineHost.Reset();
        Launch();
        var tile = Tile(Art("Premium", ArtworkType.Premium));
        // After Launch a rewarded video is available, so the premium tile offers one.
        Assert.True(AdsHelper.HasRewardedVideo);

        // Closing the premium dialog saved nothing; the video button now unlocks the artwork and
        // opens it.
        PressTile(tile);
        Press<OpenPremiumContentDialog>("_closeButton");
        Assert.False(Painting);
        Assert.Null(MeshStateData.Load("Premium"));

        PressTile(tile);
        Press<OpenPremiumContentDialog>("_videoButton");
        Assert.True(MeshStateData.Load("Premium").Unlocked);
        Assert.True(Painting);
    }

    [Fact]
    public void PremiumTile_WithoutVideo_OpensOnlyAfterAPaidSubscription()
    {
        EngineHost.Reset();
        Launch();
        var tile = Tile(Art("Premium", ArtworkType.Premium));
        // Without a video, the premium tile opens the subscription offer instead.
        Hive.PellaVik.AdvertisingManager.Instance.EnableRewardedVideo = false;

        PressTile(tile);
        // The store refuses the week purchase here, so the cannot-connect message appears and the
        // offer stays open behind it.
        Press<SubscribeDialog>("_weekButton");
        Assert.Equal(IapHelper.Messages.CannotConectToStrore, Scenes.Get<TextLabel>(Open<MessageDialog>("MessageDialog"), "_message").Text);
        Press<MessageDialog>("_okButton");
        Assert.False(Painting);
        Assert.NotNull(Open<SubscribeDialog>("SubscribeDialog"));

        // Billing.Charge decides whether a purchase succeeds; it succeeds only for the year press
        // and is set back to refusing afterwards.
        Billing.Charge = id => true;
        Press<SubscribeDialog>("_yearButton");
        Billing.Charge = id => false;
        // A paid subscription makes the player premium, takes down the waiting screen, opens the
        // painting and reports the year choice in the last Vip_Screen_is_Used event.
        Assert.True(StorageFileSingleton<Player>.Instance.PremiumAccount);
        Assert.False(Scenes.Loaded("WaitingScreen").IsValid());
        Assert.True(Painting);
        var vip = Events.Events.Last(e => e.Key == "Vip_Screen_is_Used");
        Assert.Equal(PolyArtbook.Tools.Analytics.SubscriptionSelect.Year, vip.Value["Chose"]);
    }

    [Fact]
    public void SubscriptionOfferAtStart_IsThePromotedOne_AndItsCloseIsReported()
    {
        EngineHost.Reset();
        Launch();
        // Launch closed the start offer, so exactly one Vip_Screen_is_Used event exists, it
        // reports Closed, and nothing was bought.
        var vip = Events.Events.Single(e => e.Key == "Vip_Screen_is_Used");
        Assert.Equal(PolyArtbook.Tools.Analytics.SubscriptionSelect.Closed, vip.Value["Chose"]);
        Assert.False(Scenes.Loaded("SubscribeDialog").IsValid());
        Assert.DoesNotContain(Events.Events, e => e.Key == "Purchase_has_come");
    }

    // A finished painting opened again shows the result with Retry.
    private static ResultScreen FinishedPainting()
    {
        // Registers the gameplay and result scenes, skips the tutorial and loads gameplay on a
        // fully painted artwork, so the result screen opens by itself within the three seconds.
        Scenes.Gameplay();
        Scenes.Result();
        StorageFileSingleton<Player>.Instance.TutorialIsShown = true;
        var art = Art("Done");
        Save(art, 1);
        SceneManager.Instance.LoadScene(new SelfAnimatibleInTransition("Gameplay", new Gameplay.Data { ArtworkData = art, MeshStateData = MeshStateData.Load("Done") }));
        EngineHost.RunSeconds(3);
        return Open<ResultScreen>("Result");
    }

    [Fact]
    public void Retry_AsksFirst_CancelKeepsProgress_OkClearsIt()
    {
        EngineHost.Reset();
        Launch();
        var result = FinishedPainting();
        var gameplay = Open<Gameplay>("Gameplay");
        var retry = Scenes.Get<Button>(result, "_retryButton");
        Assert.True(retry.gameObject.activeSelf);

        // Retry asks first; cancel keeps both progress entries at 1 and the result screen open.
        Scenes.Tap(retry);
        EngineHost.RunSeconds(1);
        Assert.NotNull(Open<MessageDialog>("MessageDialog"));
        Press<MessageDialog>("_cancelButton");
        Assert.Equal(new[] { 1f, 1f }, gameplay.Puzzle.GetProgress());
        Assert.NotNull(Open<ResultScreen>("Result"));

        Scenes.Tap(retry);
        EngineHost.RunSeconds(1);
        // OK clears progress to 0, removes the result screen and leaves two entries in the
        // gameplay belt.
        Press<MessageDialog>("_okButton");
        Assert.Equal(new[] { 0f, 0f }, gameplay.Puzzle.GetProgress());
        Assert.False(Scenes.Loaded("Result").IsValid());
        Assert.Equal(2, gameplay.Belt.Count);
    }

    [Fact]
    public void Share_HandsTheScreenshotAndAppPage_HashtagIsCopied()
    {
        EngineHost.Reset();
        Launch();
        // Earlier shared items are cleared so that Single below sees only this share.
        org.hive.foundation.dialogs.ShareDialog.Shared.Clear();
        var result = FinishedPainting();

        Scenes.Tap(Scenes.Get<Button>(result, "_shareButton"));
        var shared = org.hive.foundation.dialogs.ShareDialog.Shared.Single();
        Assert.Equal(AppProfile.Instance.GetApplicationPageUrl(), shared.Text);
        Assert.NotEmpty(shared.ImageData);
        Assert.Contains(Events.Events, e => e.Key == "Attemt_to_Share");

        // The popup prefab is registered only now, before the hashtag tap that creates it.
        EngineHost.Resources["Prefabs/Result/PopupMessage"] = () =>
        {
            var popup = new GameObject("PopupMessage").AddComponent<PopupMessage>();
            Scenes.Set(popup, "_label", Scenes.Child<TextLabel>(popup, "Text"));
            return popup.gameObject;
        };
        Scenes.Tap(Scenes.Get<Button>(result, "_hashtagButton"));
        Assert.Equal(Const.GameHashtag, GUIUtility.systemCopyBuffer);
        var message = Scenes.Get<Transform>(result, "_messageRoot").GetComponentsInChildren<PopupMessage>(true).Single();
        Assert.Equal(SmartLocalization.LanguageManager.Instance.GetTextValue("Result.HashtagMessage"), Scenes.Get<TextLabel>(message, "_label").Text);
        // After three seconds the popup should have destroyed itself.
        EngineHost.RunSeconds(3);
        Assert.True(message == null);
    }

    [Fact]
    public void RateUs_MarksTheGameRated_AndOpensTheStorePage()
    {
        EngineHost.Reset();
        Launch();
        string answer = null;
        // The callback gets the dialog's answer as a string; rating answers POSITIVE, marks the
        // game rated for the player, reports Game_is_rated and opens the app's store page.
        RateUsDialog.Show((sender, result) => answer = result);
        EngineHost.RunSeconds(1);

        Press<RateUsDialog>("_rateButton");
        Assert.Equal("POSITIVE", answer);
        Assert.True(StorageFileSingleton<Player>.Instance.GameIsRated);
        Assert.Contains(Events.Events, e => e.Key == "Game_is_rated");
        Assert.Equal(AppProfile.Instance.GetApplicationPageUrl(), EngineHost.OpenedUrls.Last());
    }

    [Fact]
    public void WaitingScreen_CoversTheStoreCall_UntilItsAlertIsDismissed()
    {
        EngineHost.Reset();
        Launch();
        bool done = false;
        WaitingScreen.Show();
        EngineHost.RunSeconds(1);
        Assert.NotNull(Open<WaitingScreen>("WaitingScreen"));

        // AlertAndHide swaps the waiting screen for a message with only OK, and its callback runs
        // only once OK is pressed.
        WaitingScreen.AlertAndHide("Store is away", () => done = true);
        EngineHost.RunSeconds(1);
        Assert.False(Scenes.Loaded("WaitingScreen").IsValid());
        Assert.Equal("Store is away", Scenes.Get<TextLabel>(Open<MessageDialog>("MessageDialog"), "_message").Text);
        Assert.False(Scenes.Get<Button>(Open<MessageDialog>("MessageDialog"), "_cancelButton").gameObject.activeSelf);
        Assert.False(done);
        Press<MessageDialog>("_okButton");
        Assert.True(done);

        // Show followed at once by Hide, in the same frame, must still leave no waiting screen.
        WaitingScreen.Show();
        WaitingScreen.Hide();
        EngineHost.RunSeconds(1);
        Assert.False(Scenes.Loaded("WaitingScreen").IsValid());
    }

    [Fact]
    public void EmptyMessage_ShowsNothing_AndAnswersNothing()
    {
        EngineHost.Reset();
        Launch();
        string answer = null;
        // An empty message opens no dialog and never calls back, so answer stays null.
        MessageDialog.Show(new MessageDialog.Data { message = "", okButtonText = "OK" }, (sender, result) => answer = result);
        EngineHost.RunSeconds(1);
        Assert.False(Scenes.Loaded("MessageDialog").IsValid());
        Assert.Null(answer);
    }
}
