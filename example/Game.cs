// The engine's part for this game: builds the scenes Title, Main and Setting in code, runs the
// frames, passes taps and clicks to the scripts and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Seconds of game time per frame: wait S runs S / Step frames, rounded, so wait 0.1 runs 5
    /// frames and wait 0.5 runs 25.
    /// </summary>
    private const float Step = 0.02f;
    private const float ExplosionTime = 0.5f;
    /// <summary>
    /// For each explosion that Frame has seen alive, the clock time of the first frame it was seen
    /// in; its age is measured from there.
    /// </summary>
    private static readonly Dictionary<ExplosionScript, float> explosions = new Dictionary<ExplosionScript, float>();

    /// <summary>
    /// Registers the builders under the names that Engine.Load looks up; loading any other name
    /// throws KeyNotFoundException from the dictionary.
    /// </summary>
    static Game()
    {
        Engine.Scenes["Title"] = TitleScene;
        Engine.Scenes["Main"] = MainScene;
        Engine.Scenes["Setting"] = SettingScene;
    }

    /// <summary>
    /// The frame after loading runs the new scene's Awake and Start, so the scripts have set their
    /// labels before the first Screen.
    /// </summary>
    public static void Start(string scene)
    {
        Engine.Load(scene);
        Frame();
    }

    /// <summary>
    /// Carries out one command and returns the screen, or one line on what was wrong.
    /// </summary>
    public static string Command(string line)
    {
        // Splits at the first space only, so the argument keeps any later spaces. An empty line,
        // or a tap or wait whose argument does not parse, falls through to Unknown command.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        if (words[0] == "tap" && int.TryParse(arg, out int place))
        {
            GameObject card = Live<MemoryCard>().FirstOrDefault(c => c.local_id == place)?.gameObject;
            return Input(card, "OnMouseDown") ? Screen() : "No card at place " + place;
        }
        if (words[0] == "click")
        {
            // Matches by object name among active objects only, so of the two Title buttons, the
            // one on the panel that is shown is taken. The messages follow a pointer entering,
            // pressing, releasing and leaving.
            GameObject button = Live<UIButton>().FirstOrDefault(b => b.gameObject.name == arg)?.gameObject;
            return Input(button, "OnMouseEnter", "OnMouseDown", "OnMouseUp", "OnMouseExit") ? Screen() : "No button " + arg;
        }
        if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // The rounding uses ties to even, so a wait of 0.01 s or less runs no frame and only
            // prints the screen.
            for (int i = 0; i < Math.Round(seconds / Step); i++)
            {
                Frame();
            }
            return Screen();
        }
        return "Unknown command: " + line;
    }

    public static string Screen()
    {
        var screen = new StringBuilder("[" + Application.loadedLevelName + "]");
        foreach (Text text in Live<Text>())
        {
            screen.Append("  " + text.gameObject.name + ": " + text.text);
        }
        foreach (GameObject panel in Engine.Objects.Where(o => o.activeInHierarchy && o.name.EndsWith("Panel")))
        {
            screen.Append("\n" + panel.name);
        }
        // Lists cards from all objects, active or not, in place order. A card reads as shown only
        // when its object is active and its alpha is above 0, so a blinking card at alpha 0 reads
        // as hidden.
        foreach (MemoryCard card in Engine.Objects.Select(o => o.GetComponent<MemoryCard>()).Where(c => c != null).OrderBy(c => c.local_id))
        {
            SpriteRenderer sprite = card.GetComponent<SpriteRenderer>();
            screen.Append("\ncard " + card.local_id + ": " + (FaceUp(card) ? "face up " + sprite.sprite.name : "face down")
                + (card.gameObject.activeInHierarchy && sprite.color.a > 0f ? ", shown" : ", hidden"));
        }
        int live = Live<ExplosionScript>().Count();
        return live > 0 ? screen + "\nexplosions: " + live : screen.ToString();
    }

    public static bool FaceUp(MemoryCard card)
    {
        // Face up means the private cardBack child is switched off by itself; the state of its
        // parents is not looked at.
        return !((GameObject)Field(card, "cardBack").GetValue(card)).activeSelf;
    }

    /// <summary>
    /// Runs a frame; an explosion ends, as its animation event does, half a second after it appeared.
    /// </summary>
    private static void Frame()
    {
        foreach (ExplosionScript explosion in Live<ExplosionScript>())
        {
            // TryAdd succeeds on the first sighting and records the clock; later frames compare
            // against that time. An explosion seen at t = 1.00 is deleted in the first frame that
            // starts at 1.50 or later, about 25 frames on.
            if (!explosions.TryAdd(explosion, Time.time) && Time.time - explosions[explosion] >= ExplosionTime)
            {
                explosion.DeleteExplosion();
            }
        }
        Engine.Frame(Step);
    }

    /// <summary>
    /// Sends the mouse messages to target, then runs its frame and the next, where a scene it
    /// loads starts.
    /// </summary>
    private static bool Input(GameObject target, params string[] messages)
    {
        if (target == null)
        {
            // A missing target sends nothing and runs no frame, so the caller reports the miss
            // with the scene untouched.
            return false;
        }
        foreach (string message in messages)
        {
            target.SendMessage(message);
        }
        // Two frames run even when no scene loads, so every accepted tap or click moves the clock
        // on by 0.04 s.
        Frame();
        Frame();
        return true;
    }

    private static IEnumerable<T> Live<T>()
    {
        // The list is taken at once, so it stays fixed while a caller's messages or frames change
        // the scene.
        return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
    }

    private static FieldInfo Field(object target, string name)
    {
        // Finds only instance fields that are not public; a private field declared on a base class
        // is not found. A wrong name gives null, and Set then throws.
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
    }

    private static void Set(object target, string name, object value)
    {
        Field(target, name).SetValue(target, value);
    }

    private static void TitleScene()
    {
        var title = new GameObject("TitleController").AddComponent<TitleController>();
        title.mainMixer = new AudioMixer();
        Set(title, "higScorePointLabel", Label("HighScore"));
        var handler = new GameObject("ButtonHandler").AddComponent<ButtonHandler>();
        Button("Start", null, handler, "GoToMain");
        Button("Setting", null, handler, "GoToSetting");
    }

    private static void MainScene()
    {
        Camera();
        var controller = new GameObject("GameController").AddComponent<GameController>();
        for (int i = 0; i < 3; i++)
        {
            controller.gameObject.AddComponent<AudioSource>();
        }
        // Four sprites named pair0 to pair3, one for each pair; the screen and the tests tell a
        // card's face by these names.
        Set(controller, "images", Enumerable.Range(0, 4).Select(i => new Sprite { name = "pair" + i }).ToArray());
        Set(controller, "scoreCurrentLabel", Label("Score"));
        Set(controller, "scorePointLabel", Label("PerMatch"));
        Set(controller, "higScorePointLabel", Label("HighScore"));
        Set(controller, "stageLabel", Label("Stage"));

        var explosion = new GameObject("Explosion");
        explosion.AddComponent<ExplosionScript>();
        Engine.Objects.Remove(explosion); // a prefab: out of the scene, copied in by Instantiate

        // CardBack is a child of Card, so Instantiate copies the two together and points each
        // copy's cardBack field at its own back.
        var card = new GameObject("Card") { tag = "memory_card" };
        card.AddComponent<SpriteRenderer>();
        var cardBack = new GameObject("CardBack");
        cardBack.transform.parent = card.transform;
        var memoryCard = card.AddComponent<MemoryCard>();
        Set(memoryCard, "cardBack", cardBack);
        Set(memoryCard, "controller", controller);
        memoryCard.explosion = explosion;
        memoryCard.amplitude = 3f;
        Set(controller, "originalCard", memoryCard);

        var handler = new GameObject("ButtonHandler").AddComponent<ButtonHandler>();
        var restart = new GameObject("RestartController").AddComponent<RestartController>();
        // The panels start switched off, which keeps their buttons out of click and the panels out
        // of Screen until one is shown.
        controller.gameOverPanel = new GameObject("gameOverPanel");
        controller.gameOverPanel.SetActive(false);
        Button("Restart", controller.gameOverPanel, restart, "GameRestart");
        Button("Title", controller.gameOverPanel, handler, "GoToTitle");
        controller.gameClearPanel = new GameObject("gameClearPanel");
        controller.gameClearPanel.SetActive(false);
        Button("Next", controller.gameClearPanel, restart, "GameContinue");
        Button("Title", controller.gameClearPanel, handler, "GoToTitle");
    }

    private static void SettingScene()
    {
        Camera();
        Button("Title", null, new GameObject("ButtonHandler").AddComponent<ButtonHandler>(), "GoToTitle");
    }

    private static void Camera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        Set(camera.AddComponent<AdTypeInterstitial>(), "adUnitId", "placeholder-interstitial");
    }

    private static Text Label(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    private static void Button(string name, GameObject panel, Component target, string message)
    {
        var button = new GameObject(name);
        button.transform.parent = panel?.transform;
        button.AddComponent<SpriteRenderer>();
        var uiButton = button.AddComponent<UIButton>();
        Set(uiButton, "targetObject", target.gameObject);
        Set(uiButton, "targetMessage", message);
    }
}
