/*
 * Runs the helicopter level from typed commands. Start clears Host, sets the mode and level in
 * GameConstants, builds placeholder objects with the names, tags and components the game looks up,
 * and runs one frame so each active behaviour gets its Start. Execute takes one command line,
 * snapshots State, acts through messages, input fields or Host.Run, runs a frame, and prints only
 * the State lines whose values differ. State reduces the scene to sorted name/value lines:
 * visibility, texts, cameras, fire size, the helicopter's pose and a few PlayerPrefs. quit, or a
 * scene load during a command, ends the run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: lays out the level scene in code (blank placeholders, only what the game looks
/// up), starts it, and carries out one command at a time, printing what the command changed.
/// </summary>
public static class Level
{
    /// <summary>
    /// Set by Build; State, hit and enter use it, so it must not be used before Start.
    /// </summary>
    public static GameObject helicopter;

    /// <summary>Sets mode and level as the main menu would, builds the scene and runs its first frame.</summary>
    public static void Start(GameMode mode, int levelNo)
    {
        // Must come before Build: each new GameObject adds itself to Host.objects, so without the
        // clear the previous scene's objects would stay and be found first.
        Host.Reset();
        GameConstants.CurrentGameMode = mode;
        GameConstants.levelNo = levelNo;
        Application.platform = RuntimePlatform.Android;
        // AGameUtils.rateUsLink builds its store address from this identifier.
        Application.bundleIdentifier = "com.example.helicopter";
        Build();
        // This first frame calls Start, then Update, on every enabled behaviour of an active
        // object, so the level's setup runs before the first command.
        Host.Frame();
    }

    private static GameObject Node(string name, GameObject parent)
    {
        GameObject obj = new GameObject(name);
        // A null parent makes a root, which State always lists.
        obj.transform.parent = parent ? parent.transform : null;
        return obj;
    }

    private static GameObject Tagged(string name, string tag)
    {
        // Tagged objects are roots, and FindGameObjectsWithTag only returns those that are active.
        GameObject obj = Node(name, null);
        obj.tag = tag;
        return obj;
    }

    private static GameObject Button(string name, GameObject parent)
    {
        GameObject obj = Node(name, parent);
        // DialogButton makes the object answer click, and makes State list it even as a child.
        obj.AddComponent<DialogButton>();
        return obj;
    }

    private static void Text(string name, GameObject parent)
    {
        Node(name, parent).AddComponent<TextMesh>();
    }

    private static Camera NewCamera(string name)
    {
        return Node(name, null).AddComponent<Camera>();
    }

    /// <summary>
    /// Twelve paths and levels, matching GameConstants.totalLevels; a Level only becomes visible
    /// through its own SetActive, and its children follow it through activeInHierarchy.
    /// </summary>
    private static void Build()
    {
        helicopter = Node("Helicopter", null);
        AirCraftHandler handler = helicopter.AddComponent<AirCraftHandler>();
        BBHelicopterScript heli = helicopter.AddComponent<BBHelicopterScript>();
        helicopter.AddComponent<BBHeliDamageControl>();
        // Career flights start when Fly is pressed; free flight has no Fly button.
        helicopter.AddComponent<Rigidbody>().isKinematic = GameConstants.CurrentGameMode == GameMode.CareerMode;
        helicopter.AddComponent<AudioSource>().clip = new AudioClip { name = "Rotor" };
        Node("Body", helicopter).AddComponent<MeshRenderer>();
        handler.RingpassAudioClip = new AudioClip { name = "RingPass" };

        GameObject paths = Node("Paths", null);
        handler.paths = new Transform[12];
        handler.levelsArray = new Transform[12];
        // Chosen by i % 3: Level1 gets isLanding, Level2 isFire, Level3 isFireRescue, Level4
        // isLanding again.
        string[] finales = { "isLanding", "isFire", "isFireRescue" };
        for (int i = 0; i < 12; i++)
        {
            handler.paths[i] = Node("Path" + i, paths).transform;
            // Path i stands at x = 100 i with heading 30 i, so Path3 is at (300, 0, 50) facing 90.
            handler.paths[i].position = new Vector3(100 * i, 0, 50);
            handler.paths[i].eulerAngles = new Vector3(0, 30 * i, 0);
            GameObject level = Node("Level" + (i + 1), null);
            // Hidden at first, so GameObject.Find cannot reach its hurdles or other children until
            // the level is shown.
            level.SetActive(false);
            handler.levelsArray[i] = level.transform;
            GameObject hurdles = Node("Hurdles", level);
            Node("Ring1", hurdles);
            Node("Ring2", hurdles);
            // MoveToNextLevel shows each hurdle again, so the range is there on every try.
            Node("GansterRange", hurdles).AddComponent<Collider>();
            Node("Objective", level);
            Node(finales[i % 3], level);
            Tagged("M" + (i + 1), "Mission");
        }

        handler.PauseButton = Button("PauseButton", null);
        handler.MUI_Panel = Node("MUI_Panel", null);
        Node("JoyStick", null);
        Node("Steering", null);
        Node("RadarCamera", null);
        Button("CameraButton", null);
        Button("FlyButton", null);
        Node("transparent", null);
        // SetLift places the knob relative to transform.parent, so the knob needs the ScrollerBg
        // parent.
        Node("Knob", Node("ScrollerBg", null)).AddComponent<ScrollerDragScript>().helicopter = heli;

        GameObject pause = Node("GamePauseDialog", null);
        Button("Pause_MenuButton", pause);
        Button("Pause_ResumeButton", pause);
        Button("Pause_RestartButton", pause);
        GameObject over = Node("GameCompleteDialog", null);
        Button("Over_MenuButton", over);
        Button("Over_RestartButton", over);
        Button("Over_NextButton", over);
        Text("Over_Text_Total_Earning", over);
        Text("Over_Text_Coins", over);
        Text("Over_Text_Time", over);
        Text("Text_Caption", over);
        GameObject rating = Node("RatingDialog", null);
        Button("button_likeit", rating);
        Button("button_notnow", rating);

        // The MainCamera tag is what Camera.main looks for.
        NewCamera("SharedCameraFollow").gameObject.tag = "MainCamera";
        NewCamera("InsideCamera").enabled = false;
        NewCamera("CrashCamera");
        NewCamera("GameOverCamera");
        Text("Text_Time", Node("TimePanel", null));
        Text("MissionStatsDisplayMessage", null);
        Node("Timer", null).AddComponent<Timer>();
        // Sensor.Update calls airCraft every frame, so this link must exist before the first
        // Frame.
        Node("Sensor", null).AddComponent<Sensor>().airCraft = handler;
        Node("ButtonSoundObject", null).AddComponent<AudioSource>();

        Tagged("Rope", "rope");
        for (int i = 1; i <= 2; i++)
        {
            Tagged("Person" + i, "people").AddComponent<Animation>();
        }
        // State prints this size to two places, here "0.05".
        Tagged("Fire", "Fire").AddComponent<ParticleRenderer>().maxParticleSize = 0.05f;
        Node("Water Fountain", null);
        Tagged("SpotLight", "SpotLight");
        Node("PoliceCar", null);
        Tagged("PoliceMan", "PoliceMan");
        string[] places = { "AttackAction", "AAMPosition", "GameOverCameraPosition", "HeliDroppingPosition", "lookpoint" };
        for (int i = 0; i < places.Length; i++)
        {
            // Place i stands at (10 i, 5, -10 i), so lookpoint (i = 4) is at (40, 5, -40).
            Node(places[i], null).transform.position = new Vector3(10 * i, 5, -10 * i);
        }
    }

    /// <summary>What the player can see or is stored: one line a thing.</summary>
    public static SortedDictionary<string, string> State()
    {
        // Sorted by key, so show and the change list come out in a fixed order.
        SortedDictionary<string, string> state = new SortedDictionary<string, string>();
        foreach (GameObject obj in Host.objects)
        {
            TextMesh text = obj.GetComponent<TextMesh>();
            Camera camera = obj.GetComponent<Camera>();
            ParticleRenderer fire = obj.GetComponent<ParticleRenderer>();
            // Only roots, tagged objects, texts and buttons get a shown/hidden line; plain
            // children such as Ring1 get none.
            if (obj.transform.parent == null || obj.tag != "Untagged" || text || obj.GetComponent<DialogButton>())
            {
                // Objects with the same name share a key, and the one later in Host.objects wins.
                state[obj.name] = obj.activeInHierarchy ? "shown" : "hidden";
            }
            if (text)
            {
                state[obj.name + " text"] = "\"" + text.text + "\"";
            }
            if (camera)
            {
                state[obj.name + " camera"] = camera.enabled ? "on" : "off";
            }
            if (fire)
            {
                state[obj.name + " size"] = fire.maxParticleSize.ToString("0.00", CultureInfo.InvariantCulture);
            }
        }
        if (helicopter)
        {
            Transform pose = helicopter.transform;
            // Heading is rounded to whole degrees and altitude to one place (12.34 gives 12.3);
            // the first MeshRenderer is Body's, since the helicopter itself has none.
            state["Helicopter pose"] = "at " + pose.position + " heading " + Math.Round(pose.eulerAngles.y) + ", altitude " + Math.Round(pose.position.y, 1)
                + (helicopter.GetComponentsInChildren<MeshRenderer>()[0].enabled ? "" : ", hidden") + (helicopter.rigidbody.isKinematic ? ", held" : ", flying");
        }
        // GetInt gives 0 for an unset key, so such prefs print as 0.
        string[] prefs = { "totalcoins", "unlockedlevels", "unlocked", "rateus", MoPubAds._RemoveAdPrefs };
        foreach (string key in prefs)
        {
            state["pref " + key] = PlayerPrefs.GetInt(key).ToString();
        }
        return state;
    }

    /// <summary>Carries out one command and prints what it changed; false once the run is over.</summary>
    public static bool Execute(string line)
    {
        // Repeated spaces give no empty words; a blank line does nothing and runs no frame.
        string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        // Taken before acting: show prints it, and the change list compares against it.
        SortedDictionary<string, string> before = State();
        string command = words[0];
        // Find only sees objects active in the hierarchy, so buttons of a hidden dialog count as
        // missing.
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        if (command == "quit")
        {
            return false;
        }
        else if (command == "show")
        {
            foreach (KeyValuePair<string, string> item in before)
            {
                // show prints every line but the hidden ones and runs no frame.
                if (item.Value != "hidden")
                {
                    Console.WriteLine("  " + item.Key + ": " + item.Value);
                }
            }
            return true;
        }
        else if (command == "wait")
        {
            // Runs round(seconds × 50) frames, stopping early when a scene loads; wait 1.5 runs 75
            // frames.
            Host.Run(Number(words, 1));
        }
        else if (command == "tilt")
        {
            Input.acceleration = new Vector3(Number(words, 1), Number(words, 2), 0);
        }
        else if (command == "key" && words.Length > 1 && words[1] == "escape")
        {
            // Frame clears the released key at its end, so GetKeyUp sees Escape during the one
            // frame that follows.
            Host.ReleaseKey(KeyCode.Escape);
        }
        else if (command == "hit")
        {
            Collision collision = new Collision();
            // Relative speed is the absolute value of the number: with crashSpeed 10, hit 12
            // crashes a flying helicopter and hit 8 does nothing.
            collision.relativeVelocity = new Vector3(0, 0, Number(words, 1));
            helicopter.SendMessage("OnCollisionEnter", collision);
        }
        else if (command != "click" && command != "drag" && command != "enter" && command != "send")
        {
            Console.WriteLine("unknown command: " + line);
            return true;
        }
        else if (!target)
        {
            Console.WriteLine("nothing shown is named " + (words.Length > 1 ? words[1] : "(no name)"));
            return true;
        }
        else if (command == "click")
        {
            target.SendMessage("OnMouseDown");
        }
        else if (command == "drag")
        {
            // ScrollerDragScript divides by Screen.height again and clamps, so drag Knob 0.5 gives
            // lift 0.5 and drag Knob 1.7 gives 1.
            Input.mousePosition = new Vector3(0, Number(words, 2) * Screen.height, 0);
            target.SendMessage("OnMouseDrag");
        }
        else if (command == "enter")
        {
            // Passes the target's Collider, or null when it has none.
            helicopter.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
        }
        else
        {
            int whole;
            // The argument is an int when it parses, else the word, else null: send Timer
            // SetTimeDuration 3 passes the int 3. A method without parameters ignores it.
            target.SendMessage(words[2], words.Length < 4 ? null : int.TryParse(words[3], out whole) ? (object)whole : words[3]);
        }
        // Every command but wait acts, then runs one frame.
        if (command != "wait")
        {
            Host.Frame();
        }
        // A LoadLevel clears every object at the end of the frame, so State would have nothing
        // left to compare.
        if (Application.loadedLevelName != null)
        {
            Console.WriteLine("loaded " + Application.loadedLevelName + ": the level is over");
            return false;
        }
        int changes = 0;
        foreach (KeyValuePair<string, string> item in State())
        {
            string old;
            // New or changed keys are printed; keys that vanished are not.
            if (!before.TryGetValue(item.Key, out old) || old != item.Value)
            {
                Console.WriteLine("  " + item.Key + ": " + item.Value);
                changes++;
            }
        }
        if (changes == 0)
        {
            Console.WriteLine("  (nothing changed)");
        }
        return true;
    }

    private static float Number(string[] words, int index)
    {
        // Invariant culture, so 0.5 parses the same everywhere; a missing word throws, and
        // Program's loop prints the error.
        return float.Parse(words[index], CultureInfo.InvariantCulture);
    }
}
