/*
 * Runs the mission scene from text commands. Start empties the world, stores the chosen level,
 * makes the sound manager, registers the scene builder, loads build index 2 and runs one frame.
 * Execute splits a line into words and dispatches on the first: waits and key presses advance
 * frames of Step seconds, while taps, messages and trigger entries reach objects that Find and
 * Named pick by name from Engine.Objects, and show formats one object through Show and Below.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts the mission scene on a saved level and passes the player's taps,
/// triggers and keys to the scripts.
/// </summary>
public static class Mission
{
    /// <summary>
    /// Seconds per frame; "wait 1" runs Math.Round(1 / 0.02) = 50 frames.
    /// </summary>
    public const float Step = 0.02f;
    public const string StoreAddress = "market://details?id=example.mission";

    /// <summary>
    /// Saves level as the level menu would, keeps a sound manager as if from the menu scene, loads
    /// the mission scene and runs its first frame.
    /// </summary>
    public static void Start(int level)
    {
        // Clears objects, coroutines, keys and registered builders, so a repeated Start begins
        // from an empty world.
        Engine.Reset();
        // Stored before the load, so the level is already there when the scene's scripts first
        // run.
        PlayerPrefs.SetInt("Selected_level", level);
        ConsoliAds.Instance.rateUsURL = StoreAddress;
        MissionScene.KeepSoundManager();
        // Must follow Reset, which clears the builders.
        Engine.RegisterScene(MissionScene.BuildIndex, MissionScene.Build);
        // Called outside a frame, the load and build happen at once, so the frame below already
        // sees the scene.
        SceneManager.LoadScene(MissionScene.BuildIndex);
        Engine.Frame(Step);
    }

    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // A one-word command gets an empty name, which Find throws on unless some object has that
        // name.
        string name = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                // Invariant culture, so "0.5" parses in any locale; "wait 0.01" rounds 0.5 to
                // even, 0, and runs no frame.
                Engine.Run(float.Parse(name, CultureInfo.InvariantCulture), Step);
                break;
            case "click":
                // Names repeat, as restart_game_play under both pause_dailoug and level_fail, so
                // the first usable button wins, the one whose dialog is active.
                Button button = Named(name).Select(go => go.GetComponent<Button>())
                    .FirstOrDefault(b => b != null && b.enabled && b.interactable && b.gameObject.activeInHierarchy);
                Console.WriteLine(button == null ? "can't tap " + name : "tapped " + name);
                // The listeners run at once, with no frame passing.
                button?.onClick.Invoke();
                break;
            case "send":
                // Three words send no argument; a fourth goes as an int when it parses, "send
                // Gameplay X 07" passing 7, else as a string.
                if (words.Length < 4)
                    Find(name).SendMessage(words[2]);
                else if (int.TryParse(words[3], out int number))
                    Find(name).SendMessage(words[2], number);
                else
                    Find(name).SendMessage(words[2], words[3]);
                break;
            case "enter":
                GameObject trigger = Find(name);
                Console.WriteLine(trigger.activeInHierarchy ? "the player walks into " + name : "can't walk into " + name);
                if (trigger.activeInHierarchy)
                    trigger.SendMessage("OnTriggerEnter", Find("thirdPersonPlayer").GetComponent<Collider>());
                break;
            case "key":
                // Parsing is case-sensitive and throws on a name KeyCode lacks; only the next
                // frame sees the press.
                Engine.PressKey(Enum.Parse<KeyCode>(name));
                Engine.Frame(Step);
                break;
            case "show":
                Console.WriteLine(Show(Find(name)));
                break;
            case "prefs":
                foreach (KeyValuePair<string, object> pref in PlayerPrefs.All)
                    Console.WriteLine(pref.Key + " = " + pref.Value);
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// The object called name, the one active in the hierarchy where several are.
    /// </summary>
    public static GameObject Find(string name)
    {
        GameObject[] found = Named(name).ToArray();
        if (found.Length == 0)
            throw new ArgumentException("no object " + name);
        // An active match wins, else the first one made.
        return found.FirstOrDefault(go => go.activeInHierarchy) ?? found[0];
    }

    static IEnumerable<GameObject> Named(string name)
    {
        return Engine.Objects.Where(go => go.name == name);
    }

    /// <summary>
    /// Whether the object is active, then what its parts show; an object with none shows the first
    /// text below it.
    /// </summary>
    static string Show(GameObject go)
    {
        List<string> parts = new List<string> { go.activeInHierarchy ? "active" : go.activeSelf ? "inactive (its parent is off)" : "inactive" };
        // Counts the activity entry, so the check below can tell that no listed part added
        // anything.
        int plain = parts.Count;
        foreach (Component part in go.GetComponents<Component>())
        {
            switch (part)
            {
                case Text text: parts.Add("text \"" + text.text + "\""); break;
                case InputField field: parts.Add("field \"" + field.text + "\""); break;
                case Image image: parts.Add("sprite " + ((image.overrideSprite ?? image.sprite)?.name ?? "none") + ", colour " + image.color); break;
                case Slider slider: parts.Add("value " + slider.value.ToString("0.000", CultureInfo.InvariantCulture)); break;
                case Button button: parts.Add(button.interactable ? "interactable" : "not interactable"); break;
                case Outline outline: parts.Add(outline.enabled ? "outline on" : "outline off"); break;
                case AudioSource audio: parts.Add((audio.enabled ? "" : "disabled, ") + "clip " + audio.clip + (audio.isPlaying ? ", playing" : ", not playing")); break;
            }
        }
        // For a dialog such as objective_dailoug, Below visits the OK button, the panel, then the
        // panel's text, so that text is shown.
        if (parts.Count == plain)
        {
            Text below = Below(go).Select(child => child.GetComponent<Text>()).FirstOrDefault(text => text != null);
            if (below != null)
                parts.Add("text \"" + below.text + "\"");
        }
        // Left out at the origin; Level2's Fire shows its position (220, 0, 20).
        if (go.transform.position.sqrMagnitude > 0)
            parts.Add("at " + go.transform.position);
        return go.name + ": " + string.Join(", ", parts);
    }

    /// <summary>
    /// Depth-first, each child before its own children, leaving out go itself.
    /// </summary>
    static IEnumerable<GameObject> Below(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            yield return child;
            foreach (GameObject deeper in Below(child))
                yield return deeper;
        }
    }
}
