// The start: plays the engine's part for the scripts in src/. It lists the scenes in build order,
// builds each in code, loads "MainMenu" and turns the commands on standard input into the
// events that Unity would send: tap OBJECT, click OBJECT METHOD, touch A B, key KEYCODE,
// wait SECONDS. After each it prints the active scene and the camera's position.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes are listed in build order: "MainMenu" is index 0 and "Level n" is index n, so a
/// level's build index equals its number.
/// </summary>
public static class Game
{
    public static void Main()
    {
        Start();
        string line;
        // Reading stops at the end of input, or once Application.Quit has set Engine.quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Command(line));
    }

    public static void Start()
    {
        // Reset clears the objects, scenes and saved values, so each call to Start, as each test
        // makes one, begins from nothing.
        Engine.Reset();
        Application.identifier = "com.example.ballpuzzle";
        Engine.scenes.Add(("MainMenu", Menu));
        for (int n = 1; n <= 60; n++)
        {
            // The for loop shares one n, so a lambda capturing it would build level 61 for every
            // scene; the copy gives each its own number.
            int level = n;
            Engine.scenes.Add(("Level " + n, () => Level(level)));
        }
        // This only queues the load; the Frame below performs it at the end of the frame.
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
    }

    public static string Command(string line)
    {
        // Only the first space splits, so a name with spaces stays whole: "tap Level 3" gives
        // "tap" and "Level 3".
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            // A tap, click or contact comes within a frame, which then runs.
            // As in Unity, only an enabled collider is tapped or touched.
            case "tap":
                // The tapped object must exist and carry a Collider2D, or this throws.
                GameObject tapped = Find(rest);
                if (tapped.GetComponent<Collider2D>().enabled)
                    tapped.SendMessage("OnMouseDown");
                Engine.Frame();
                break;
            case "click":
                // The method is after the last space, so the object name may hold spaces, as in
                // "click ButtonManager btnRight".
                int split = rest.LastIndexOf(' ');
                Find(rest.Substring(0, split)).SendMessage(rest.Substring(split + 1));
                Engine.Frame();
                break;
            case "touch":
                // Every space splits here, so both names for touch must be free of spaces, as
                // "Circle512X512" and "Goal" are.
                string[] names = rest.Split(' ');
                GameObject a = Find(names[0]), b = Find(names[1]);
                Collider2D colA = a.GetComponent<Collider2D>(), colB = b.GetComponent<Collider2D>();
                if (colA.enabled && colB.enabled)
                {
                    a.SendMessage("OnTriggerEnter2D", colB);
                    b.SendMessage("OnTriggerEnter2D", colA);
                }
                Engine.Frame();
                break;
            case "key":
                // Press runs its own frame.
                Engine.Press(Enum.Parse<KeyCode>(rest));
                break;
            case "wait":
                // 60 frames a second: "wait 1.75" runs 105 frames, and "wait 0.02" rounds 1.2 to
                // one frame.
                for (int f = (int)Math.Round(double.Parse(rest) * 60); f > 0; f--)
                    Engine.Frame();
                break;
        }
        return SceneManager.GetActiveScene().name + " " + Camera.main.transform.position;
    }

    // By name, or by tag ("MainCamera").
    static GameObject Find(string name) => GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name);

    /// <summary>
    /// The position is set after the parent, so x and y are world coordinates.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    // What the inspector sets on a script's serialized private field.
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    static void Common()
    {
        GameObject camera = Make("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        // The collider lets a "touch" name "MainCamera"; touch reads a Collider2D on both objects.
        camera.AddComponent<CircleCollider2D>();

        AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
        // Each public AudioSource field gets a child named after the field, so its Play prints
        // that field's name, as in "sound Success".
        foreach (FieldInfo field in typeof(AudioManager).GetFields())
            if (field.FieldType == typeof(AudioSource))
                field.SetValue(audio, Make(field.Name, audio.gameObject).AddComponent<AudioSource>());
        // Fail is an array, so the loop above skips it.
        audio.Fail = new[] { Make("Fail1", audio.gameObject).AddComponent<AudioSource>(), Make("Fail2", audio.gameObject).AddComponent<AudioSource>() };

        Make("ButtonManager").AddComponent<ButtonManager>();
        GameManager manager = Make("GameManager").AddComponent<GameManager>();
        manager.ExitCanvas = Make("ExitCanvas");
        manager.LovePlayingCanvas = Make("LovePlayingCanvas");
        manager.OfferCanvas = Make("OfferCanvas");
        // The offer dialog starts hidden; the other canvases start shown.
        manager.OfferCanvas.SetActive(false);
        Make("CreditsCanvas");
        Make("PlatformControl").AddComponent<PlatformControl>();

        GameObject smoky = Make("Transition", tag: "Smoky");
        smoky.AddComponent<DestroyAfterLoad>();
        Make("Smoke", smoky).AddComponent<Animator>();
        Make("Music").AddComponent<DntDestroyOnLoad>();
    }

    static void Menu()
    {
        Common();
        for (int page = 0; page < 6; page++)
        {
            // Pages are 5.625 apart in x and named by their range: page 1 is "11-20" at x 5.625.
            GameObject pageObject = Make((page * 10 + 1) + "-" + (page * 10 + 10), x: page * 5.625f);
            Make("Label", Make("Canvas", pageObject)).AddComponent<Text>().gameObject.AddComponent<LevelNameTextScript>();
            for (int n = page * 10 + 1; n <= page * 10 + 10; n++)
            {
                GameObject holder = Make(n.ToString(), pageObject, page * 5.625f);
                GameObject ball = Make("Level " + n, holder);
                ball.AddComponent<LevelSelection>();
                ball.AddComponent<CircleCollider2D>();
                ball.AddComponent<SpriteRenderer>();
                Make("Number", ball).AddComponent<TextMesh>().text = n.ToString();
                // A holder's children are ordered: 0 is the ball, whose child 0 is its number,
                // then two hands at 1 and 2. The tests reach them by index.
                for (int i = 0; i < 2; i++)
                {
                    GameObject hand = Make("Hand", holder);
                    hand.AddComponent<SpriteRenderer>();
                    hand.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                }
            }
        }
        GameObject sound = Make("MenuSound");
        // The menu sound's clip lasts 3 seconds.
        sound.AddComponent<AudioSource>().clip = new AudioClip { length = 3 };
        sound.AddComponent<DestroyAfterPlay>();
        GameObject effect = Make("Effect");
        effect.AddComponent<ParticleSystem>().duration = 1;
        effect.AddComponent<DestroyParticle>();
    }

    static void Level(int n)
    {
        Common();
        CameraFollow follow = Camera.main.gameObject.AddComponent<CameraFollow>();
        Set(follow, "xMax", 3f);
        Set(follow, "yMax", 2f);
        Set(follow, "xMin", -3f);
        Set(follow, "yMin", -2f);

        // Taken out of the scene, this serves only as a template for Instantiate.
        GameObject powerBall = Engine.Prefab(Make("PowerBall"));
        powerBall.AddComponent<BallPowerScript>();
        powerBall.AddComponent<CircleCollider2D>();
        // Two balls are built: one kept out of the scene for respawning, and one in play, both at
        // (-2, 1).
        GameObject ballPrefab = Engine.Prefab(Ball(powerBall));
        Ball(powerBall);

        Make("Goal", x: 2, y: -1, tag: "Goal").AddComponent<CircleCollider2D>();
        GameObject dead = Make("DeadZone", y: -5);
        dead.AddComponent<CircleCollider2D>();
        Set(dead.AddComponent<DeadScript>(), "PlayerPrefab", ballPrefab);
        GameObject gravity = Make("GravityField", x: 1);
        gravity.AddComponent<CircleCollider2D>();
        gravity.AddComponent<GravityScript>();

        GameObject knob = Engine.Prefab(Make("Knob"));
        Material rope = new Material { name = "Rope" };
        // Ropes sit at x -1, 0 and 1, at y 2, with joints anchored at (x, 4).
        Rope<LineRenderScript, HingeJoint2D>("HingeRope", -1, knob, rope);
        Rope<DistanceJoint2Points, DistanceJoint2D>("DistanceRope", 0, knob, rope);
        GameObject vRope = Rope<DistanceJointLineRender, DistanceJoint2D>("VRope", 1, knob, rope);
        Make("Left", vRope, 0.5f, 2);
        Make("Right", vRope, 1.5f, 2);

        GameObject number = Make("LevelNumber");
        number.AddComponent<MeshRenderer>();
        number.AddComponent<TextMesh>();
        number.AddComponent<BGTextScript>();
        // This follows Common, which made the ButtonManager it is set on.
        UnityEngine.Object.FindObjectOfType<ButtonManager>().PowerPlane = Engine.Prefab(Make("PowerPlane"));
    }

    static GameObject Ball(GameObject powerBall)
    {
        GameObject ball = Make("Ball", x: -2, y: 1);
        // The circle shares the ball's world position, so its local position is zero.
        GameObject circle = Make("Circle512X512", ball, -2, 1, "Player");
        Set(circle.AddComponent<PlayerScript>(), "PowerBall", powerBall);
        circle.AddComponent<CircleCollider2D>();
        circle.AddComponent<Rigidbody2D>();
        return ball;
    }

    static GameObject Rope<TScript, TJoint>(string name, float x, GameObject knob, Material mat)
        where TScript : MonoBehaviour, new() where TJoint : AnchoredJoint2D, new()
    {
        GameObject rope = Make(name, x: x, y: 2);
        rope.AddComponent<LineRenderer>();
        rope.AddComponent<TJoint>().connectedAnchor = new Vector2(x, 4);
        TScript script = rope.AddComponent<TScript>();
        Set(script, "Knob", knob);
        Set(script, "mat", mat);
        return rope;
    }
}
