using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// Plays the part of Unity's player: builds each scene by its build index, sets the serialized
/// fields as a scene file would, and feeds the game typed commands, one a line.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Run(Console.In);
    }

    /// <summary>
    /// Loads scene 0 and runs the commands until the input ends or the game quits.
    /// </summary>
    public static void Run(TextReader input)
    {
        bool quit = false;
        // The flag is checked before each read, so once Application.Quit raises quitting, no
        // further line is read.
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Engine.Start(BuildScene);
        string line;
        while (!quit && (line = input.ReadLine()) != null)
        {
            Command(line);
        }
        // Takes the handler off the static event so it does not outlive this Run.
        Application.quitting -= onQuit;
    }

    private static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The case key is the first word plus the word count, e.g. "wait 0.5" gives "wait 2"; a
        // wrong count, an empty line or a failed parse in a when clause all reach default.
        switch (words.Length == 0 ? "" : words[0] + " " + words.Length)
        {
            case "wait 2" when float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // Seconds become whole frames of Step: wait 0.5 gives 0.5 times 60 = 30 frames,
                // while zero or a negative number runs none.
                for (int frame = (int)Math.Round(seconds / Engine.Step); frame > 0; frame--)
                {
                    Engine.Frame();
                }
                break;
            // The key is parsed by its KeyCode name, case-sensitively, e.g. press E; Frame makes
            // it down only for the next frame, so a wait must follow before the game sees it.
            case "press 2" when Enum.TryParse(words[1], out KeyCode key):
                Engine.Press(key);
                break;
            case "axis 3" when float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value):
                // The value stays in the engine's axes until another axis command replaces it.
                Engine.SetAxis(words[1], value);
                break;
            case "enter 2":
            case "leave 2":
                GameObject player = Find("Player");
                // Both lookups run before the check, so each missing name gets its own notice.
                GameObject trigger = Find(words[1]);
                if (player != null && trigger != null)
                {
                    // Every component of the trigger object that has the named method receives the
                    // player's Collider2D as its argument.
                    trigger.SendMessage(words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", player.GetComponent<Collider2D>());
                }
                break;
            case "click 2":
                // A missing object, or one without a Button, ends at the null checks with only
                // Find's notice, if any.
                Find(words[1])?.GetComponent<Button>()?.onClick.Invoke();
                break;
            case "send 3":
                // The method gets no argument, since SendMessage's value stays null.
                Find(words[1])?.SendMessage(words[2]);
                break;
            case "look 1":
                foreach (GameObject gameObject in Engine.Objects)
                {
                    if (gameObject.activeInHierarchy)
                    {
                        // The slice skips the first component, which is the Transform added by the
                        // GameObject constructor; the rest print through their ToString.
                        Console.WriteLine(gameObject.name + " " + gameObject.transform.position + ": " + string.Join(", ", gameObject.GetComponents<Component>()[1..]));
                    }
                }
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Only active objects are found, so an object under an inactive parent also gives the notice.
    /// </summary>
    private static GameObject Find(string name)
    {
        GameObject gameObject = GameObject.Find(name);
        if (gameObject == null)
        {
            Console.WriteLine("no active object " + name);
        }
        return gameObject;
    }

    private static void BuildScene(int index)
    {
        Add<AudioManager>(Make("AudioManager"));
        GameObject transitionObject = Make("Transition");
        // Arguments are evaluated first, so the Animator is on the object before TransitionManager
        // is added; every scene gets these two objects.
        TransitionManager transition = Add<TransitionManager>(transitionObject, "m_Anim", Add<Animator>(transitionObject));
        if (index == 0)
        {
            Add<SceneMusicPlayer>(Make("Music"), "Music", "MenuMusic");
            GameObject mainCanvas = Make("MainMenuCanvas");
            GameObject creditsCanvas = Make("CreditsMenuCanvas");
            // Inactive from the start, so its children, CreditsBackButton among them, are missed
            // by Find and get no OnEnable until the canvas is activated.
            creditsCanvas.SetActive(false);
            MainMenu menu = Add<MainMenu>(Make("MainMenu"), "MainMenuCanvas", mainCanvas, "CreditsMenuCanvas", creditsCanvas, "TransitionManagerScript", transition);
            MakeButton("PlayButton", mainCanvas, menu.OnPlayClicked);
            MakeButton("CreditsButton", mainCanvas, () => menu.OnCreditsClicked(1));
            MakeButton("QuitButton", mainCanvas, menu.OnQuitClicked);
            MakeButton("CreditsBackButton", creditsCanvas, () => menu.OnCreditsBackClicked(1));
        }
        else if (index == 1)
        {
            GameObject intro = Make("IntroText");
            // The text asset is looked up by the class's own name; with no such resource the field
            // gets null.
            Add<IntroAnimationText>(intro, "anim", Add<Animator>(intro), "textData", Resources.Load<IntroTextSO>(typeof(IntroTextSO).Name), "textComponent", Add<TextMeshProUGUI>(intro), "transitionManager", transition);
        }
        else if (index == 3)
        {
            GameObject endMenu = Make("EndGameMenu");
            EndGameMenu menu = Add<EndGameMenu>(endMenu, "TransitionManagerScript", transition);
            MakeButton("PlayAgainButton", endMenu, menu.OnPlayAgainClicked);
            MakeButton("BackToMenuButton", endMenu, menu.OnMenuClicked);
        }
        else
        {
            // Every index other than 0, 1 and 3 is built as a level.
            BuildLevel(index, transition);
        }
    }

    private static void BuildLevel(int index, TransitionManager transition)
    {
        Add<SceneMusicPlayer>(Make("Music"), "Music", "LevelMusic");
        GameObject popup = Make("InteractUIPopup");
        // The popup starts inactive, so its InteractUIPopup gets no Awake or OnEnable until it is
        // activated.
        popup.SetActive(false);
        Add<InteractUIPopup>(popup, "text", Add<TextMeshProUGUI>(popup));
        GameObject manager = Make("GameManager");
        Add<Animator>(manager);
        Add<GameManager>(manager, "LightUIColor", new Color(1, 0.8f, 0.4f, 1), "RedUIColor", new Color(1, 0, 0, 1), "transitionManagerScript", transition, "interactUIPopupPrefab", popup);
        GameObject score = Make("ScoreManager");
        // shouldResetScore is true only when building scene 2; the text component sits on a child
        // named ScoreText.
        Add<ScoreManager>(score, "text", Add<TextMeshProUGUI>(Make("ScoreText", score)), "canShowUI", true, "shouldResetScore", index == 2);
        GameObject lightBar = Make("LightBarUI");
        Add<Slider>(lightBar);
        Make("Background", lightBar);
        Add<Image>(Make("Fill", Make("Fill Area", lightBar)));
        GameObject player = Make("Player");
        // The tag and the Collider2D let CompareTag checks match the player and let the enter and
        // leave commands pass its collider.
        player.tag = "Player";
        Add<Collider2D>(player);
        Add<PlayerMovement>(player, "Rb", Add<Rigidbody2D>(player), "anim", Add<Animator>(player));
        Add<TorchLight>(player);
        Add<Light2D>(Make("PlayerLight", player));
        Add<LightZone>(Make("Campfire"));
        // The three torches cover the (canBeLit, isLit) pairs (true, false), (true, true) and
        // (false, false).
        MakeTorch("Torch", true, false);
        MakeTorch("LitTorch", true, true);
        MakeTorch("DeadTorch", false, false);
        List<TorchControl> areaTorches = new List<TorchControl> { MakeTorch("AreaTorch1", true, false), MakeTorch("AreaTorch2", true, false) };
        Add<AreaTriggerTorches>(Make("TorchArea"), "torchesToAffect", areaTorches);
        foreach (string coinName in new[] { "Coin1", "Coin2" })
        {
            GameObject coin = Make(coinName);
            MakeInteractable(coin, Add<CollectableControl>(coin).CollectCollectible);
        }
        Add<GemFloatingEnterAreaHum>(Make("GemArea"));
        GameObject gem = Make("Gem");
        MakeInteractable(gem, Add<GemControl>(gem, "animGem", Add<Animator>(gem)).CollectGem);
        GameObject portal = Make("ExitPortal");
        Add<ExitPortal>(portal, "exitActive", true, "collider", Make("PortalCollider", portal), "activeGroup", Make("PortalActive", portal));
        Add<ExitPortalTeleportTrigger>(Make("PortalTrigger"));
        GameObject labyrinthExit = Make("LabyrinthExit");
        MakeInteractable(labyrinthExit, Add<LabyrinthExit>(labyrinthExit).OnLabyrinthReached);
        Add<LightReminderUIMessage>(Make("Reminder"));
    }

    /// <summary>
    /// A torch whose light child holds its Light2D and light zone; E at the torch lights it.
    /// </summary>
    private static TorchControl MakeTorch(string name, bool canBeLit, bool isLit)
    {
        GameObject torch = Make(name);
        GameObject flame = Make(name + "Flame", torch);
        // The value is boxed as a float because FieldInfo.SetValue does not convert, so an int 1
        // would fail for a float field.
        Add<Light2D>(flame, "intensity", 1f);
        Add<LightZone>(flame);
        // The light field gets the flame object itself, not its Light2D.
        TorchControl control = Add<TorchControl>(torch, "canBeLit", canBeLit, "light", flame, "isLit", isLit, "animTorch", Add<Animator>(torch));
        MakeInteractable(torch, control.LightTorch);
        return control;
    }

    private static void MakeInteractable(GameObject gameObject, UnityAction action)
    {
        UnityEvent interactAction = new UnityEvent();
        interactAction.AddListener(action);
        Add<Interactables>(gameObject, "interactKey", KeyCode.E, "interactAction", interactAction);
    }

    private static GameObject Make(string name, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    /// <summary>
    /// Adds the component and sets its serialized fields from name and value pairs.
    /// </summary>
    private static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        // Arguments alternate field name and value, so their count must be even; an odd count
        // reads past the end of the array.
        T component = gameObject.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            // GetField finds public fields through base classes but private ones only when T
            // itself declares them; a name it cannot find gives null, and the call throws.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        return component;
    }

    private static void MakeButton(string name, GameObject parent, UnityAction onClick)
    {
        GameObject buttonObject = Make(name, parent);
        Button button = Add<Button>(buttonObject);
        // MenuButton.OnClick is added first, so it runs before the menu action on every click.
        button.onClick.AddListener(Add<MenuButton>(buttonObject).OnClick);
        button.onClick.AddListener(onClick);
    }
}
