/*
 * Runs the game as a text-driven host. Main hands the scene builder to Player, loads Menu, then
 * feeds each line from standard input to Command. Command turns each command into a player action:
 * a method call, a key release, frames of waiting, or the start or end of a trigger contact. It
 * then runs frames through Run and prints the command and the scene that is loaded afterwards.
 * Whenever Player loads a scene, Build recreates that scene's objects in code. Link fills a
 * script's unset public fields by reflection.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part, which Unity plays for the game: builds each scene in code when it is loaded,
/// runs the player loop and takes a player's clicks, keys and drives as typed commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Begin();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>
    /// Loads the first scene, Menu.
    /// </summary>
    public static void Begin()
    {
        // Frame calls Build whenever a scene loads, so Build must be set before the first frame
        // runs.
        Player.Build = Build;
        // LoadSceneAsync only marks Menu as pending. The single frame of Run builds Menu at its
        // end, and Run then runs Menu's first frame, so Menu's Start has run before the first
        // command.
        SceneManager.LoadSceneAsync("Menu");
        Run(1);
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string answer = null;
        switch (words.FirstOrDefault())
        {
            case "click" when words.Length > 1:
                // Each argument after the name becomes a bool if it parses as one, else an int,
                // else stays a string. For example, "click setSound true" gives [true] and "click
                // X 3 y" gives [3, "y"]. Click compares these runtime types exactly, so "3" never
                // reaches a float parameter.
                answer = Click(words[1], words.Skip(2).Select(w => bool.TryParse(w, out bool b) ? b : int.TryParse(w, out int i) ? i : (object)w).ToArray());
                break;
            // This matches only the exact trimmed text "key escape", with a single space. GetKeyUp
            // reports the released key only in the next frame, and Frame then clears it.
            case "key" when line.Trim() == "key escape":
                Player.Release(KeyCode.Escape);
                Run(1);
                break;
            // The invariant culture parses "2.9" the same way on any machine. Seconds become whole
            // frames: 2.9 / 0.02 = 145 and 4.98 gives 249. A wait shorter than 0.01 s rounds to 0
            // frames and runs none.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Run((int)Math.Round(seconds / Player.step));
                break;
            // Find sees only objects that are active in the hierarchy, so both the body and the
            // named trigger must be active. Touch sends OnTriggerEnter at once, before the frame
            // runs.
            case "drive" when words.Length == 2 && Body() != null && GameObject.Find(words[1])?.GetComponent<Collider>() != null:
                Player.Touch(Body(), GameObject.Find(words[1]).GetComponent<Collider>());
                Run(1);
                break;
            // Untouch ends every contact of the body and sends OnTriggerExit to both sides of each
            // contact.
            case "leave" when Body() != null:
                Player.Untouch(Body());
                Run(1);
                break;
            case "show":
                answer = Show();
                break;
            default:
                answer = "  ? commands: click NAME [ARG], key escape, wait SECONDS, drive NAME, leave, show (drive takes a trigger of this scene)";
                break;
        }
        // The echo comes after the command has run, so the bracket shows the scene after any load
        // that the command caused.
        Console.WriteLine("> " + line.Trim() + "  [" + Player.scene + "]");
        if (answer != null)
        {
            Console.WriteLine(answer);
        }
    }

    /// <summary>
    /// Runs the frames, then the first frame of each scene loaded at their end.
    /// </summary>
    static void Run(int frames)
    {
        // Only the last requested frame's result counts. After it, frames keep running while each
        // one ends in a load. For example, Run(1) with a load at the end of its frame runs 2
        // frames, so the new scene's Start has run.
        bool loaded = false;
        for (int i = 0; i < frames; i++)
        {
            loaded = Player.Frame();
        }
        while (loaded)
        {
            loaded = Player.Frame();
        }
    }

    /// <summary>
    /// A button or a switch: the public method of a behaviour of the scene, with its argument.
    /// </summary>
    static string Click(string name, object[] args)
    {
        // The first match wins, in order of object creation and then component order. The list of
        // active objects is taken before any call is made.
        foreach (GameObject o in Player.objects.Where(o => o.activeInHierarchy).ToArray())
        {
            foreach (Component component in o.components)
            {
                // DeclaredOnly leaves out methods that the behaviour inherits.
                MethodInfo method = component.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                // Parameter types must equal the argument types one for one. With no arguments,
                // only a parameterless method matches.
                if (component is MonoBehaviour && method != null && method.GetParameters().Select(p => p.ParameterType).SequenceEqual(args.Select(a => a.GetType())))
                {
                    Player.Call(component, name, args);
                    Run(1);
                    return null;
                }
            }
        }
        return "  no button " + name + " with that argument here";
    }

    /// <summary>
    /// Only the chosen vehicle's body is active.
    /// </summary>
    static Collider Body()
    {
        // Every vehicle carries a ColliderBody child. Find returns the first one that is active in
        // the hierarchy, which is the body under the active vehicle.
        return GameObject.Find("ColliderBody")?.GetComponent<Collider>();
    }

    static string Show()
    {
        string text = string.Empty;
        foreach (GameObject o in Player.objects.Where(o => o.activeInHierarchy))
        {
            // The heading is shown only when the Y rotation is not zero, and it is rounded to
            // whole degrees.
            text += "  " + o.name + (o.transform.eulerAngles.y != 0 ? " heading " + Math.Round(o.transform.eulerAngles.y) : string.Empty);
            foreach (Component component in o.components)
            {
                // Each component adds at most one item, picked by its type. Components of any
                // other type add nothing.
                text += component switch
                {
                    Text t => " text \"" + t.text + "\"",
                    Image i => " sprite " + i.sprite?.name + (i.enabled ? string.Empty : " (hidden)"),
                    Renderer r => " colour " + r.material.color,
                    Animator a => string.Concat(a.flags.Select(f => " " + f.Key + "=" + f.Value)),
                    AudioSource s => s.isPlaying ? " playing" : " silent",
                    _ => string.Empty
                };
            }
            text += "\n";
        }
        // moneyTotal reads as 0 until something sets it.
        return text + $"  time left {GlobalVars.tiempoPartida:0.00} s, coins earned {GlobalVars.coinsEarned}, people picked {GlobalVars.peoplePicked}, moneyTotal {PlayerPrefs.GetInt("moneyTotal")}, timeScale {Time.timeScale}";
    }

    static void Build(string scene)
    {
        // A scene name that is not listed builds nothing, so that scene holds only the objects
        // kept across loads.
        switch (scene)
        {
            case "Menu":
                Make("MainMenu").AddComponent<MainMenuController>();
                break;
            case "SelectionMode":
                Make("SelectionMode").AddComponent<SelectionModeController>();
                break;
            case "Settings":
                Make("Settings").AddComponent<SettingsController>();
                break;
            case "Loading":
                Make("Loading").AddComponent<LoadingController>();
                break;
            case "TukSelection":
                BuildTukSelection();
                break;
            case "Game":
            case "GameContrarreloj":
                BuildGame(scene == "GameContrarreloj");
                break;
        }
    }

    static void BuildTukSelection()
    {
        TukController tuk = Make("TukSelection").AddComponent<TukController>();
        Link(tuk);
        // The chained assignment runs right to left, so all three windows become children of
        // unlockEmer. Their activeInHierarchy then also depends on unlockEmer.
        tuk.ventana1.transform.parent = tuk.ventana2.transform.parent = tuk.ventanaVideo.transform.parent = tuk.unlockEmer.transform;
        Make("AdMobVideoReward").AddComponent<AdMobVideoRewardScript>();
    }

    /// <summary>
    /// One builder for both modes; the race also has the finish, and its clocks are out from the
    /// start as bonuses along the route. A used place is never given back; once all are used no
    /// zone comes.
    /// </summary>
    static void BuildGame(bool race)
    {
        ParkController park = Make("Vehiculo").AddComponent<ParkController>();
        UIController ui = Make("UI").AddComponent<UIController>();
        RespawnController respawn = Make("Respawns").AddComponent<RespawnController>();
        respawn.helperArrow = Make("Flecha").AddComponent<Helper>();
        park.respawnController = respawn;
        park.uiController = ui;
        ui.vehiculo = park.gameObject;
        Link(ui);
        Link(park);
        // The four boundary sets start hidden.
        ui.limites = Enumerable.Range(1, 4).Select(i => Make("Limites" + i, null, false)).ToArray();
        // Five vehicles, Tuk1 to Tuk5, sit under the park object, and each one gets its own body
        // collider.
        park.camiones = Enumerable.Range(1, 5).Select(i => Make("Tuk" + i, park.transform)).ToArray();
        foreach (GameObject camion in park.camiones)
        {
            Make("ColliderBody", camion.transform).AddComponent<Collider>();
        }
        // Each Lugar place starts inactive, so its zone stays hidden until the place is activated,
        // even though the zone itself is active.
        respawn.listaRespawns = new GameObject[40];
        for (int i = 0; i < respawn.listaRespawns.Length; i++)
        {
            respawn.listaRespawns[i] = Make("Lugar" + (i + 1), respawn.transform, false);
            GameObject holder = Make("Parada" + (i + 1), respawn.listaRespawns[i].transform);
            GameObject zona = Trigger("Zona" + (i + 1), holder.transform, true);
            zona.tag = "RespawnPoint";
            // The zones lie on a circle of radius 100, at angle i in radians. i = 0 gives (0, 0,
            // 100) and i = 1 gives about (84.1, 0, 54.0).
            zona.transform.position = new Vector3((float)(100 * Math.Sin(i)), 0, (float)(100 * Math.Cos(i)));
            zona.AddComponent<ZonaAparc>();
            // The Renderer is added in the same build, before ZonaAparc's Start runs in the next
            // frame, so Start reads the white default colour.
            zona.AddComponent<Renderer>();
            Make("Turista" + (i + 1), holder.transform);
        }
        // The three clocks are active from the start only in the race.
        respawn.listaRelojes = Enumerable.Range(1, 3).Select(i => Trigger("Reloj" + i, null, race)).ToArray();
        foreach (GameObject reloj in respawn.listaRelojes)
        {
            reloj.AddComponent<AddTime>();
        }
        // This is an empty object that later serves as the parent of used zones.
        Make("ZonasRecicladas");
        if (race)
        {
            Trigger("Meta", null, true).AddComponent<Meta>();
        }
    }

    /// <summary>
    /// The constructor adds the object to Player.objects, so it belongs to the loaded scene and is
    /// dropped at the next load unless it is kept.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.SetActive(active);
        return o;
    }

    static GameObject Trigger(string name, Transform parent, bool active)
    {
        GameObject o = Make(name, parent, active);
        o.AddComponent<Collider>();
        return o;
    }

    /// <summary>
    /// Fills the script's unset public fields as the scene would: a blank sprite named after the
    /// field, or an object of that name holding the field's component; panels start hidden.
    /// </summary>
    static void Link(MonoBehaviour script)
    {
        // GetFields with no flags returns public fields, inherited ones included. Sprite fields
        // are replaced whether or not they are already set. The other fields are filled only when
        // null.
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            if (field.FieldType == typeof(Sprite))
            {
                field.SetValue(script, new Sprite(field.Name));
            }
            else if (field.FieldType == typeof(GameObject) && field.GetValue(script) == null)
            {
                field.SetValue(script, Make(field.Name, null, false));
            }
            else if (field.FieldType.IsSubclassOf(typeof(Behaviour)) && field.GetValue(script) == null)
            {
                // A Behaviour field gets an active object named after the field, with a fresh
                // component of the field's exact type.
                field.SetValue(script, Make(field.Name).AddComponent(field.FieldType));
            }
        }
    }
}
