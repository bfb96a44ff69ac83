/*
 * Builds in code each scene and Resources asset the game loads. Register gives Engine one builder
 * per build index, plus the shared sprites and the two score-holder prefabs, and each builder
 * creates its objects through Make and attaches scripts. Set writes serialized fields by
 * reflection, so private references such as a controller's screens are wired as a scene file would
 * wire them. Steps and the level band are made prefabs through Engine.Prefab, so only copies made
 * at run time act. Sprites are looked up in Resources first and otherwise made blank at the
 * requested size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What Unity would load from the scene files and the Resources folder, built in code. Every
/// sprite is a blank placeholder.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The index is the build index passed to SceneManager, and the name is what Program's show
        // command prints for the active scene.
        Engine.AddScene(0, "Start Scene", StartScene);
        Engine.AddScene(1, "Game Scene", GameScene);
        Engine.AddScene(2, "Game Over", GameOverScene);
        Engine.AddScene(3, "Win Scene", WinScene);
        Engine.AddScene(4, "Player Selection Scene", PlayerSelectionScene);
        Engine.AddResource("playerSprite", Blank("playerSprite", 0.5f));
        Engine.AddResource("redSprite", Blank("redSprite", 0.5f));
        // The two holders differ only in their label, "-1" against empty; because they are
        // GameObjects, AddResource also keeps them out of the scene.
        Engine.AddResource("Score Dec Holder", ScoreHolder("Score Dec Holder", "-1"));
        Engine.AddResource("Score Inc Holder", ScoreHolder("Score Inc Holder", ""));
    }

    static void StartScene()
    {
        Camera();
        GameObject tutorial = Picture("Tutorial Screen", null, "tutorial").gameObject;
        GameObject credits = Picture("Credits Screen", null, "credits").gameObject;
        // Built active and then hidden, so they exist for SceneController's fields but are not
        // awoken or updated until something activates them.
        tutorial.SetActive(false);
        credits.SetActive(false);
        Set(Make("Scene Controller").AddComponent<SceneController>(), ("tutorialScreen", tutorial), ("creditsScreen", credits),
            ("audioOnIconHolder", Picture("Audio On Icon", null, "audio on").gameObject),
            ("audioOffIconHolder", Picture("Audio Off Icon", null, "audio off").gameObject),
            ("noadsButton", Picture("No Ads Button", null, "no ads").gameObject));
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<AudioController>();
        Make("IAP").AddComponent<IAP>();
        Transform centre = Make("Orbit Centre", null, 0, 3).transform;
        Set(Sprite(Make("Orbiter"), "orbiter", 0.3f).AddComponent<CircularMovement>(), ("rotationCenter", centre));
        // Each Route takes four x, y pairs. Route 1 goes from (-2, 4) to (2, 4) through points one
        // unit higher, and Route 2 goes from (2, 4) back to (-2, 4) through points one unit lower.
        Transform[] routes = { Route("Route 1", -2, 4, -1, 5, 1, 5, 2, 4), Route("Route 2", 2, 4, 1, 3, -1, 3, -2, 4) };
        Set(Sprite(Make("Route Flyer"), "flyer", 0.3f).AddComponent<RouteFollow>(), ("routes", routes));
        // Size 12 matches the camera's view height: an orthographic size of 6 is half of it, so
        // the panel covers the whole view.
        Sprite(Make("Fade Panel"), "panel", 12).AddComponent<FadeIn>();
    }

    static void GameScene()
    {
        GameObject camera = Camera();
        camera.AddComponent<CameraFollow>();
        // The shredders are children of the camera, so they move with it. At y = ±7 the top and
        // bottom ones sit one unit past the view's half height of 6 and are 12 wide; the side ones
        // sit at x = ±4 and are 12 tall.
        Shredder("Top Shredder", "TopShredder", camera, 0, 7, 12, 1);
        Shredder("Bottom Shredder", "BottomShredder", camera, 0, -7, 12, 1);
        Shredder("Left Shredder", "LeftShredder", camera, -4, 0, 1, 12);
        Shredder("Right Shredder", "RightShredder", camera, 4, 0, 1, 12);

        GameObject retry = Make("Retry Screen");
        Set(retry.AddComponent<RetrySceneController>(), ("scoreText", Text<TextMeshProUGUI>("Retry Score", retry.transform, "")),
            ("bestScoreText", Text<TextMeshProUGUI>("Best Score", retry.transform, "")),
            ("progressText", Text<TextMeshProUGUI>("Countdown", retry.transform, "")),
            ("progressBar", Picture("Progress Bar", retry.transform, "bar").transform));
        // The retry screen stays inactive, with its scripts not yet awoken, until it is set
        // active; Player.PlayerDies does this.
        retry.SetActive(false);
        GameObject pause = Picture("Pause Image", null, "pause").gameObject;
        pause.SetActive(false);
        Set(Make("Game Status").AddComponent<GameStatus>(), ("scoreText", Text<TextMeshProUGUI>("Score Text", null, "0")),
            ("pauseImage", pause), ("retryScene", retry));

        // The player and the shredders are on Unity's "Ignore Raycast" layer, so the aim line
        // passes them.
        GameObject player = Sprite(Make("Player"), "playerSprite", 0.5f);
        player.tag = "Player";
        player.layer = 2;
        // A radius of 0.25 is half the 0.5 size of the player sprite.
        player.AddComponent<CircleCollider2D>().radius = 0.25f;
        // Kinematic, so the player rests where it is put until Player.Jump makes the body dynamic.
        player.AddComponent<Rigidbody2D>().isKinematic = true;
        player.AddComponent<TrailRenderer>();
        // The pointer is a child so that Player.Awake finds it with GetComponentInChildren. Awake
        // runs only once the whole scene is built, so adding Player after the pointer is not
        // required for this.
        GameObject pointer = Make("Pointer", player.transform);
        pointer.AddComponent<LineRenderer>();
        pointer.AddComponent<PlayerPointer>();
        player.AddComponent<Player>();

        LevelController levels = Set(Make("Level Controller").AddComponent<LevelController>(),
            ("levelText", Text<TextMeshProUGUI>("Level Text", null, "")), ("bg", Band()), ("groundParent", Make("Ground")));
        // levels is public, so it is assigned directly rather than through Set.
        levels.levels = Levels();
        Make("Scene Controller").AddComponent<SceneController>();
    }

    static void GameOverScene()
    {
        // Only this scene's GameStatus gets selfLevelManage set; the other scenes keep the field's
        // default.
        Set(Make("Game Status").AddComponent<GameStatus>(), ("selfLevelManage", true));
        Set(Make("Game Over").AddComponent<GameOver>(), ("scoreText", Text<TextMeshProUGUI>("Final Score", null, "")));
        Make("Scene Controller").AddComponent<SceneController>();
    }

    static void WinScene()
    {
        Make("Game Status").AddComponent<GameStatus>();
        Make("Scene Controller").AddComponent<SceneController>();
        Text<TextMeshProUGUI>("Win Label", null, "YOU WIN");
    }

    static void PlayerSelectionScene()
    {
        Make("Game Status").AddComponent<GameStatus>();
        Make("Scene Controller").AddComponent<SceneController>();
        Transform canvas = Make("Canvas").transform;
        canvas.gameObject.AddComponent<Canvas>();
        Make("Model Selection", canvas).AddComponent<PlayerModelSelection>();
        Text<TextMeshProUGUI>("Label", Picture("Select Button", canvas, "button").transform, "Select");
        Picture("Preview", Make("Player Selection", canvas).transform, "playerSprite").gameObject.tag = "Selected Player Model";
        Transform models = Make("Models", canvas).transform;
        Picture("playerSprite Model", models, "playerSprite");
        Picture("redSprite Model", models, "redSprite");
    }

    // Three levels of four steps; the first hop is straight down, level 2 has a triangle step
    // and a slow-motion one.
    static List<Level> Levels()
    {
        // The tag alone decides whether a prefab gets the three points, and the flag alone adds a
        // SlowMotion child.
        GameObject round = StepPrefab("Round Step", "Untagged", false);
        GameObject triangle = StepPrefab("Triangle Step", "TriangleStep", false);
        GameObject slow = StepPrefab("Slow Step", "Untagged", true);
        return new List<Level>
        {
            Level("Level 1", new Color(0.2f, 0.6f, 0.9f), (0, round), (0, round), (0.3f, round), (-0.1f, round)),
            Level("Level 2", new Color(0.9f, 0.5f, 0.2f), (0.2f, round), (-0.1f, triangle), (0.25f, slow), (0, round)),
            Level("Level 3", new Color(0.5f, 0.8f, 0.3f), (-0.2f, round), (0.1f, round), (-0.2f, round), (0.1f, round)),
        };
    }

    /// <summary>
    /// Every step has distance 1 to 1.5, speed 3 and value 2; only the horizontal position and the
    /// prefab vary.
    /// </summary>
    static Level Level(string name, Color color, params (float x, GameObject prefab)[] steps) => new Level
    {
        name = name,
        color = color,
        steps = steps.Select(s => new StepType { minDistance = 1, maxDistance = 1.5f, speed = 3, horizontalPos = s.x, stepValue = 2, prefab = s.prefab }).ToList(),
    };

    // Child 0 is the step itself ("Point" children first, the sound last), child 1 its value label.
    static GameObject StepPrefab(string name, string tag, bool slowMotion)
    {
        GameObject root = Make(name);
        GameObject step = Sprite(Make("Step", root.transform), name, 1);
        step.tag = tag;
        step.AddComponent<CircleCollider2D>();
        // Runs only for the TriangleStep tag and places three points at radius 0.5 and angles 90°,
        // 210° and 330°: Point 1 at (0, 0.5), Point 2 at (-0.43, -0.25), Point 3 at (0.43, -0.25).
        for (int i = 0; tag == "TriangleStep" && i < 3; i++)
        {
            float angle = (90 + 120 * i) * Mathf.PI / 180;
            Make("Point " + (i + 1), step.transform, 0.5f * Mathf.Cos(angle), 0.5f * Mathf.Sin(angle));
        }
        // Made after the points, so the sound is the step's last child.
        Make("Sound", step.transform).AddComponent<AudioSource>();
        // The label is made after the step, so it is the root's child 1; a Slow Motion object,
        // when present, follows it as child 2.
        Set(step.AddComponent<Step>(), ("valueLabel", Text<TextMeshPro>("Value", root.transform, "")));
        if (slowMotion)
        {
            Make("Slow Motion", root.transform).AddComponent<SlowMotion>();
        }
        // Taking the tree out of the scene keeps this original from being awoken or updated; only
        // instantiated copies act.
        Engine.Prefab(root);
        return root;
    }

    static GameObject Band()
    {
        GameObject band = Sprite(Make("Level Band"), "band", 1);
        band.AddComponent<RectTransform>().rect = new Rect { width = 1, height = 1 };
        Text<TextMeshPro>("Level Sign", band.transform, "");
        Engine.Prefab(band);
        return band;
    }

    static GameObject ScoreHolder(string name, string text)
    {
        GameObject holder = Make(name);
        Text<TextMeshPro>("Score", holder.transform, text);
        return holder;
    }

    static GameObject Camera()
    {
        GameObject camera = Make("Main Camera");
        // MainCamera is the tag that Unity's Camera.main looks up.
        camera.tag = "MainCamera";
        // At z = -10 the camera sits in front of objects at z = 0, and an orthographic size of 6
        // shows 12 units from bottom to top.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 6;
        return camera;
    }

    static void Shredder(string name, string tag, GameObject camera, float x, float y, float width, float height)
    {
        GameObject shredder = Make(name, camera.transform, x, y);
        shredder.tag = tag;
        shredder.layer = 2;
        shredder.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        shredder.AddComponent<Shredder>();
    }

    /// <summary>
    /// Points are read as x, y pairs for exactly four control points, so at least eight numbers are
    /// needed and any beyond eight are ignored.
    /// </summary>
    static Transform Route(string name, params float[] points)
    {
        GameObject route = Make(name);
        Transform[] controlPoints = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            controlPoints[i] = Make("Control Point " + i, route.transform, points[2 * i], points[2 * i + 1]).transform;
        }
        Set(route.AddComponent<Route>(), ("controlPoints", controlPoints));
        return route.transform;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        // Parenting without keeping the world position, then setting the local position, makes x
        // and y relative to the parent; a null parent gives a root object.
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector2(x, y);
        return g;
    }

    static Sprite Blank(string name, float size) => new Sprite(name, new Vector2(size, size));

    static GameObject Sprite(GameObject g, string sprite, float size)
    {
        // A registered resource wins: "playerSprite" gets the 0.5 sprite from Register, while an
        // unregistered name such as "orbiter" gets a new blank of the requested size, here 0.3.
        g.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(sprite) ?? Blank(sprite, size);
        return g;
    }

    static Image Picture(string name, Transform parent, string sprite)
    {
        Image image = Make(name, parent).AddComponent<Image>();
        // Same lookup as Sprite, but a blank made here is always size 1.
        image.sprite = Resources.Load<Sprite>(sprite) ?? Blank(sprite, 1);
        return image;
    }

    static T Text<T>(string name, Transform parent, string text) where T : TMP_Text, new()
    {
        T label = Make(name, parent).AddComponent<T>();
        label.text = text;
        return label;
    }

    // Sets serialized fields, private ones included, as the scene file does.
    static T Set<T>(T target, params (string field, object value)[] fields)
    {
        foreach ((string field, object value) in fields)
        {
            // Private fields declared on a base class are not found with these flags. A name that
            // matches no field makes GetField return null, so SetValue throws.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
        return target;
    }
}
