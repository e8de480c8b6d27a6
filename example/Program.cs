/*
 * Runs the game as a console program: Main builds the scenes through Start, then passes each input
 * line to Command until input ends or Application.isQuitting is set. Each scene is a builder that
 * creates GameObjects and wires the game's scripts together through their public fields, and
 * Manager adds the parts that Level and Menu share. Command turns a word into held keys, a wait, a
 * click or a volume change, runs frames, then has Print list what is visible.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The Unity player's part: builds the scenes in code, takes typed keys and clicks, runs frames, prints the screen.
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        // Application.isQuitting is tested before each read, so once a script quits, the loop ends
        // without waiting for more input.
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>
    /// The tests also call this to restart. It resets timeScale and isQuitting, which outlive
    /// scenes, and the old objects get one last frame before scene 0 replaces them.
    /// </summary>
    public static void Start()
    {
        Time.timeScale = 1;
        Application.isQuitting = false;
        // The order sets the build indices: Start is 0, LevelN is N, Menu is 21 and End is 22.
        // Each Select item captures its own level number.
        Engine.scenes =
        [
            ("Start", () => new GameObject("Splash").AddComponent<StartScreen>()),
            .. Enumerable.Range(1, 20).Select(level => ("Level" + level, (Action)(() => Level(level)))),
            ("Menu", Menu),
            ("End", () => new GameObject("End Screen").AddComponent<EndScreen>())
        ];
        // LoadScene only records the index. This Frame builds scene 0 at its end, and the splash's
        // Start runs in the next frame.
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var command = words.FirstOrDefault();
        // A missing or unparsable number counts as 1, so 'right' holds one frame and 'wait' lasts
        // one second.
        float number = words.Length > 1 && float.TryParse(words[1], out var n) ? n : 1;
        KeyCode? key = command switch
        {
            "left" => KeyCode.LeftArrow, "right" => KeyCode.RightArrow, "up" => KeyCode.UpArrow,
            "down" => KeyCode.DownArrow, "esc" => KeyCode.Escape, "key" => KeyCode.Space, _ => null
        };
        if (key != null)
        {
            // The key is held for the truncated count ('right 2.7' is 2 frames) and released
            // before the closing frame. GetKeyDown is true only in the first of those frames.
            Input.held.Add(key.Value);
            Frames((int)number);
            Input.held.Clear();
        }
        else if (command == "wait")
        {
            // Seconds become 0.02-second frames, so 'wait 3.9' runs 195 frames whatever
            // Time.timeScale is.
            Frames((int)MathF.Round(number / 0.02f));
        }
        else if (command == "click" && words.Length > 1)
        {
            // Takes the first active object (parents counted) with that name and a Button, so
            // buttons on a hidden panel can't be clicked.
            var button = Engine.objects.Where(o => o.name == words[1] && o.activeInHierarchy).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
            if (button != null && button.interactable)
            {
                // A scene that the click loads is built at the end of the next frame, and the
                // closing frame then runs its Start before Print.
                button.onClick();
            }
            else
            {
                Console.WriteLine($"{words[1]} can't be pressed.");
            }
            Frames(1);
        }
        else if (command == "volume")
        {
            Engine.objects.Select(o => o.GetComponent<VolumeControl>()).FirstOrDefault(v => v != null)?.VolumeController(number);
        }
        else
        {
            Console.WriteLine($"'{line}' is not a command.");
            return;
        }
        // Every accepted command ends with one frame with no key held, then prints the screen.
        // Unknown commands skip both.
        Frames(1);
        Print();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Application.isQuitting; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Lists active objects in creation order under the first kind that matches: Text, Button, or a
    /// Collider or CameraController for position and rotation. Other objects are left out.
    /// </summary>
    static void Print()
    {
        Console.WriteLine($"-- {SceneManager.GetActiveScene().name} --");
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            if (o.GetComponent<Text>() is Text text)
            {
                Console.WriteLine($"{o.name}: {text.text}");
            }
            else if (o.GetComponent<Button>() is Button button)
            {
                var selected = EventSystem.current.currentSelectedGameObject == o ? " (selected)" : "";
                Console.WriteLine($"[{o.name}]{(button.interactable ? "" : " (can't be pressed)")}{selected}");
            }
            else if (o.GetComponent<Collider>() != null || o.GetComponent<CameraController>() != null)
            {
                Console.WriteLine($"{o.name} at {o.transform.position} turned {o.transform.eulerAngles}");
            }
        }
    }

    static Text NewText(string name) => new GameObject(name).AddComponent<Text>();

    static Button NewButton(string name, Action onClick)
    {
        var button = new GameObject(name).AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    /// <summary>
    /// Parenting the buttons to the panel lets SetActive on the panel hide them from both Print and
    /// click.
    /// </summary>
    static GameObject Panel(string name, params (string name, Action onClick)[] buttons)
    {
        var panel = new GameObject(name);
        foreach (var (label, onClick) in buttons)
        {
            NewButton(label, onClick).transform.parent = panel.transform;
        }
        return panel;
    }

    static GameObject Thing(string name, Vector3 position)
    {
        // The tag is the name, so scripts can tell things apart by tag. The Collider makes the
        // object a target of the engine's touch test.
        var thing = new GameObject(name) { tag = name };
        thing.transform.position = position;
        thing.AddComponent<Collider>();
        return thing;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameManager Manager()
    {
        var manager = new GameObject("Game Manager") { tag = "GameController" }.AddComponent<GameManager>();
        manager.scoreText = NewText("Score Text");
        manager.livesText = NewText("Lives Text");
        manager.pausePanel = Panel("Pause Panel", ("Resume", manager.UnPause), ("Quit", manager.Quit));
        // Its constructor makes it EventSystem.current, which Menu passes to KeySelect.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        return manager;
    }

    static void Level(int level)
    {
        var manager = Manager();
        var gameOver = manager.gameObject.AddComponent<GameOver>();
        // The player starts at the origin, and each target below lies on one arrow's line: the
        // bonus at z 3, the kill pickup at z -3 and the void at x -3.
        var player = Thing("Player", new());
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        var controller = player.AddComponent<PlayerController>();
        controller.speed = 10;
        controller.NumberOfPickups = 3;
        controller.countText = NewText("Count Text");
        controller.winText = gameOver.winText = NewText("Win Text");
        controller.deadPanel = gameOver.deadPanel = Panel("Dead Panel", ("Retry", () => { manager.PlayerDied(); manager.LoadScene("Level" + level); }), ("Quit", manager.Quit));
        // Next loads the following entry: Level1 gives scenes[2], which is Level2, and Level20
        // gives scenes[21], which is Menu.
        controller.winPanel = Panel("Win Panel", ("Next", () => { manager.LevelEnd(); manager.LoadScene(Engine.scenes[level + 1].name); }), ("Save", manager.Quit2));
        gameOver.gameOverPanel = Panel("Game Over Panel", ("Menu", manager.ResetGame));
        gameOver.gameOverPanel.SetActive(false);
        controller.pickUpSound = Clip("pick up");
        controller.killSound = Clip("kill");
        controller.bonusSound = Clip("bonus");
        controller.loopEnd = Clip("loop end");
        controller.music = new GameObject("Music").AddComponent<AudioSource>();

        var camera = new GameObject("Main Camera");
        camera.transform.position = new(0, 10, -10);
        camera.AddComponent<CameraController>().player = player;
        // Makes three pick ups, at x 2, 4 and 6, matching NumberOfPickups.
        for (int x = 2; x <= 6; x += 2)
        {
            var pickUp = Thing("Pick Up", new(x, 0, 0));
            pickUp.AddComponent<Rotator>();
            pickUp.AddComponent<AudioSource>();
            pickUp.AddComponent<PickUpSound>().pickUpSound = controller.pickUpSound;
        }
        Thing("Bonus Pickup", new(0, 0, 3)).AddComponent<Rotator>();
        Thing("Kill Pickup", new(0, 0, -3)).AddComponent<Rotator>();
        Thing("Void", new(-3, 0, 0));
    }

    static void Menu()
    {
        var manager = Manager();
        var newGame = NewButton("New", () => manager.StartGame("Level1"));
        var continueButton = NewButton("Continue", manager.Continue);
        continueButton.gameObject.AddComponent<Continue>().continueButton = continueButton;
        NewButton("Reset", manager.ResetGame);
        NewButton("Quit", () => manager.LoadScene("End"));
        var keySelect = new GameObject("Key Select").AddComponent<KeySelect>();
        keySelect.eventSysyem = EventSystem.current;
        keySelect.selectedObject = newGame.gameObject;
        new GameObject("Volume").AddComponent<VolumeControl>().masterMixer = new AudioMixer { name = "Master" };
    }
}
