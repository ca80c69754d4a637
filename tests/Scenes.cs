/*
 * Test helpers that stand in for the editor: they build a screen's GameObjects in code (setting
 * serialized fields as the inspector would), register scenes and prefabs with EngineHost, make an
 * artwork's mesh, tap buttons and drag gestures.
 */
using System;
using System.Linq;
using System.Reflection;
using Hive;
using PolyArtbook;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.SceneManagement;
using Button = PolyArtbook.Button;

public static class Scenes
{
    // A (private or inherited) serialized field, as the inspector sets it.
    static FieldInfo Field(object target, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (var type = target.GetType(); type != null; type = type.BaseType)
            if (type.GetField(name, flags) != null)
                return type.GetField(name, flags);
        throw new ArgumentException(name);
    }

    public static void Set(object target, string field, object value) { Field(target, field).SetValue(target, value); }

    public static T Get<T>(object target, string field) { return (T)Field(target, field).GetValue(target); }

    // A screen root: RootObject's required parts, then Reset() as the editor runs it on adding.
    public static T Root<T>(string name) where T : RootObject
    {
        var root = new GameObject(name).AddComponent<T>();
        typeof(RootObject).GetMethod("Reset", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(root, null);
        return root;
    }

    public static T Child<T>(Component parent, string name, Vector3 localPosition = default(Vector3)) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = localPosition;
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // A button with a 100x100 collider at the given local position.
    public static T Button<T>(Component parent, string name, Vector3 localPosition) where T : Button
    {
        var go = Child<Transform>(parent, name, localPosition).gameObject;
        go.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
        return go.AddComponent<T>();
    }

    // Registers a scene whose root is a plain SceneScreen (a screen not under test).
    public static void Plain(string name)
    {
        EngineHost.Scenes[name] = () => Root<SceneScreen>(name);
    }

    public static Scene Loaded(string name)
    {
        for (int i = 0; i < UnityEngine.SceneManagement.SceneManager.sceneCount; i++)
        {
            var scene = UnityEngine.SceneManagement.SceneManager.GetSceneAt(i);
            if (scene.isLoaded && (scene.name == name || scene.name.StartsWith(name + "_")))
                return scene;
        }
        return default(Scene);
    }

    public static T RootOf<T>(string sceneName) where T : MonoBehaviour
    {
        return Loaded(sceneName).GetRootComponent<T>();
    }

    // A finger's touch in its phase, fed for one frame.
    public static void Touch(int finger, Vector2 position, TouchPhase phase)
    {
        EngineHost.Touches.RemoveAll(t => t.fingerId == finger);
        EngineHost.Touches.Add(new Touch { fingerId = finger, position = position, phase = phase });
        EngineHost.RunFrame();
    }

    // Taps the button's centre: a touch begins, then ends a frame later.
    public static void Tap(Component button)
    {
        Vector2 position = Game.Instance.WorldCamera.WorldToScreenPoint(button.transform.position);
        Touch(7, position, TouchPhase.Began);
        Touch(7, position, TouchPhase.Ended);
    }

    // A finger put down at a world point, moved a frame at a time by worldDelta (1 world unit per
    // pixel at 1080x1920) and lifted in a later frame.
    public static void Drag(Vector2 from, Vector2 worldDelta)
    {
        Vector2 start = Game.Instance.WorldCamera.WorldToScreenPoint(from);
        Touch(3, start, TouchPhase.Began);
        Touch(3, start + Vector2.one, TouchPhase.Moved);
        Touch(3, start + Vector2.one + worldDelta, TouchPhase.Moved);
        Touch(3, start + Vector2.one + worldDelta, TouchPhase.Ended);
    }

    // A mesh of count triangles in a row, each its own polygon (normal.x = its 1-based index).
    public static ArtworkData Artwork(string name, int count)
    {
        var mesh = new Mesh { name = name };
        var vertices = new Vector3[count * 3];
        var normals = new Vector3[count * 3];
        var colors = new Color[count * 3];
        var triangles = new int[count * 3];
        for (int i = 0; i < count * 3; i++)
        {
            int p = i / 3, k = i % 3;
            vertices[i] = new Vector3(p * 120 + (k == 1 ? 100 : 0), k == 2 ? 100 : 0, 0);
            normals[i] = new Vector3(p + 1, 0, 0);
            colors[i] = new Color(0.2f * p, 0.5f, 0.8f, 1);
            triangles[i] = i;
        }
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.colors = colors;
        mesh.uv = new Vector2[count * 3];
        mesh.triangles = triangles;
        return new ArtworkData { Mesh = mesh };
    }

    // The prefabs a painting instantiates.
    public static void GameplayPrefabs()
    {
        EngineHost.Resources["Prefabs/Gameplay/PolygonGlare"] = () =>
        {
            var go = new GameObject("PolygonGlare");
            var glare = go.AddComponent<PolygonGlare>();
            Set(glare, "_meshFilter", go.AddComponent<MeshFilter>());
            Set(glare, "_meshRenderer", go.AddComponent<MeshRenderer>());
            return go;
        };
        EngineHost.Resources["Prefabs/Tutorial/Tutorial"] = () =>
        {
            var tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
            Set(tutorial, "_finger1", Child<TutorialFinger>(tutorial, "Finger1"));
            Set(tutorial, "_finger2", Child<TutorialFinger>(tutorial, "Finger2"));
            var sprites = tutorial.gameObject.AddComponent<tk2dSpriteCollectionData>();
            sprites.spriteDefinitions = new[] { "Finger", "FingerPress", "FingerPressed" }.Select(n => new tk2dSpriteDefinition { name = n }).ToArray();
            foreach (var finger in tutorial.GetComponentsInChildren<TutorialFinger>(true))
            {
                finger.View = finger.gameObject.AddComponent<tk2dSprite>();
                finger.View.Collection = sprites;
            }
            return tutorial.gameObject;
        };
    }

    // The "Gameplay" scene: the puzzle in a frame, the belt below it, the back button and the flash.
    public static void Gameplay()
    {
        GameplayPrefabs();
        EngineHost.Scenes["Gameplay"] = () =>
        {
            var gameplay = Root<Gameplay>("Gameplay");
            gameplay.GetComponent<NumbersFontManager>().NumbersFont = Resources.Load<Font>("Fonts/Numbers");
            gameplay.Frame = Child<RectTransform>(gameplay, "Frame");

            var puzzle = new GameObject("Puzzle");
            puzzle.transform.SetParent(gameplay.Frame, false);
            puzzle.AddComponent<MeshFilter>();
            puzzle.AddComponent<MeshRenderer>().sharedMaterial = Resources.Load<Material>("Materials/Puzzle");
            var collider = puzzle.AddComponent<BoxCollider2D>();
            collider.size = new Vector2(900, 900);
            gameplay.Puzzle = puzzle.AddComponent<Puzzle>();
            gameplay.Puzzle.Wireframe = Child<WireframeView>(gameplay.Puzzle, "Wireframe");
            gameplay.PuzzleGestureTarget = puzzle.AddComponent<TransformGestureTarget>();
            gameplay.PuzzleGestureTarget.Touch = puzzle.GetComponent<TransformGesture>();
            gameplay.PuzzleGestureTarget.Collider = collider;

            gameplay.Belt = Child<Belt>(gameplay, "Belt", new Vector3(0, -2700, 0));
            gameplay.Belt.Radius = 2000;
            gameplay.BackButton = Button<Button>(gameplay, "BackButton", new Vector3(-450, 850, 0));
            gameplay.FlashSprite = Child<tk2dSprite>(gameplay, "Flash");
            gameplay.FlashSprite.gameObject.SetActive(false);
        };
    }

    // The "Result" scene with its six buttons.
    public static void Result()
    {
        EngineHost.Scenes["Result"] = () =>
        {
            var result = Root<ResultScreen>("Result");
            var content = Child<RectTransform>(result, "Content");
            Set(result, "_content", content);
            Set(result, "_messageRoot", Child<RectTransform>(result, "Messages").transform);
            var shooter = Child<Screenshoter>(result, "Screenshoter");
            shooter._watermark = Resources.Load<Material>("Materials/Watermark");
            Set(shooter, "_camera", Child<Camera>(shooter, "Camera"));
            Set(result, "_screenShooter", shooter);
            var names = new[] { "_closeButton", "_retryButton", "_localShareButton", "_shareButton", "_instagramButton", "_hashtagButton" };
            for (int i = 0; i < names.Length; i++)
                Set(result, names[i], Button<Button>(content, names[i], new Vector3(-400 + i * 160, -600, 0)));
        };
    }

    // The "Settings" scene: three switches and five buttons.
    public static void Settings()
    {
        EngineHost.Scenes["Settings"] = () =>
        {
            var settings = Root<Settings>("Settings");
            var content = Child<RectTransform>(settings, "Content");
            Set(settings, "_content", content);
            var switches = new[] { "_musicButton", "_soundButton", "_ecoModeButton" };
            for (int i = 0; i < switches.Length; i++)
                Set(settings, switches[i], Button<SelectScaleButton>(content, switches[i], new Vector3(-300 + i * 300, 400, 0)));
            var buttons = new[] { "_restoreButton", "_termsButton", "_privacyButton", "_subscriptionButton", "_closeButton" };
            for (int i = 0; i < buttons.Length; i++)
                Set(settings, buttons[i], Button<Button>(content, buttons[i], new Vector3(-400 + i * 200, -400, 0)));
        };
    }
}

public static class App
{
    // Starts the game as its first scene would (the splash screen and the subscription offer made
    // at start are plain screens here).
    public static void Launch()
    {
        Scenes.Plain("Splash");
        Scenes.Plain("SubscribeDialog");
        new GameObject("AppDelegate").AddComponent<AppDelegate>();
        EngineHost.RunFrames(3);
    }

    // Drags a belt piece by a finger put down inside it so that it lands at a world point (pieces
    // ride 250 units above the finger).
    public static void DropAt(Polygon piece, Vector2 world)
    {
        var points = ((PolygonCollider2D)piece.Collider).points;
        var inside = piece.transform.TransformPoint(points.Aggregate(Vector2.zero, (sum, p) => sum + p) / points.Length);
        Scenes.Drag(inside, world - (Vector2)piece.transform.position - new Vector2(0, 250));
    }
}
