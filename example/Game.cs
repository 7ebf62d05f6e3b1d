// The start: does the engine host's part for the scripts in src/. It builds the menu scene and the
// levels from the real scripts, wired as the editor would wire them, runs frames, and plays the
// player's clicks, keys, drags and contacts, typed one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Game
{
    /// <summary>
    /// Every command that acts advances the scene by frames of this length, and "wait" turns
    /// seconds into a count of them, so "wait 1" runs 60 frames and "wait 0.5" runs 30.
    /// </summary>
    const float FrameLength = 1 / 60f;

    /// <summary>
    /// Each tag gets a prop in the level and an "&lt;tag&gt;Item" prefab under the assets holder,
    /// both built in this order, so itemprops[k] matches the prop made from PropTags[k]; LevelTests
    /// keeps its own copy of the list.
    /// </summary>
    static readonly string[] PropTags = { "speed10", "speed20", "barrier2", "billboard3", "folding1", "billboard2", "billboard1",
        "folding5", "Cart1", "bench1", "booth2", "booth1", "warning", "detour" };

    /// <summary>
    /// Boot clears prefs, input and the clock and then builds the menu, so each new Game starts a
    /// run from nothing.
    /// </summary>
    public Game() => Engine.Boot(Build, "Menu");

    public static void Main()
    {
        var game = new Game();
        // Reads until input ends or Application.Quit sets Engine.quit; the flag is checked before
        // each read, so no line after the one that quits is run.
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) game.Run(line);
    }

    /// <summary>The live object of that name, or null.</summary>
    public static GameObject Live(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>
    /// A command whose words or target don't fit falls through to the last branch, which prints the
    /// line and runs no frame, so nothing in the scene advances.
    /// </summary>
    public void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault(), name = words.ElementAtOrDefault(1);
        // Only a live object can be named, and with duplicate names the earliest made wins, since
        // Live takes the first match in Engine.objects.
        var target = name == null ? null : Live(name);
        // The car exists only in a level, so hit and enter do nothing in the menu; both scenes
        // build one DragArea holding the trigger that drag fires.
        var car = Object.FindObjectOfType<GetPoints>();
        var trigger = Object.FindObjectOfType<EventTrigger>();
        if (command == "click" && target?.GetComponent<Button>() is Button button)
        {
            button.onClick.Invoke();
            Engine.Frame(FrameLength);
        }
        else if (command == "key" && Enum.TryParse(name, out KeyCode key))
        {
            // The key is held for exactly one frame, so Input.GetKey sees it in that frame's
            // Update and not after; Enum.TryParse also takes "27" as well as "Escape".
            Engine.keys.Add(key);
            Engine.Frame(FrameLength);
            Engine.keys.Clear();
        }
        else if (command == "drag" && words.Length == 3 && trigger && Number(words[1], out var dx) && Number(words[2], out var dy))
        {
            // For "drag 4 -2" the Drag entries run first, Update then reads Mouse X 4 and Mouse Y
            // -2 for one frame, and EndDrag runs once both axes read 0 again.
            Fire(trigger, EventTriggerType.Drag);
            Engine.axes["Mouse X"] = dx;
            Engine.axes["Mouse Y"] = dy;
            Engine.Frame(FrameLength);
            Engine.axes.Clear();
            Fire(trigger, EventTriggerType.EndDrag);
        }
        else if ((command == "hit" || command == "enter") && target && car && target != car.gameObject)
        {
            // The car is moved onto the target before either side hears of the contact, so both
            // see the same place; the car's behaviours are told first.
            car.transform.position = target.transform.position;
            if (command == "hit")
            {
                car.gameObject.SendMessage("OnCollisionEnter", new Collision(target));
                target.SendMessage("OnCollisionEnter", new Collision(car.gameObject));
            }
            else
            {
                car.gameObject.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
                target.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
            }
            Engine.Frame(FrameLength);
        }
        else if (command == "wait" && Number(name, out var seconds))
        {
            // The frame count is seconds over FrameLength, rounded to the nearest, so "wait 1.9"
            // runs 114 frames; a quit stops the loop early.
            for (int f = 0; f < Math.Round(seconds / FrameLength) && !Engine.quit; f++) Engine.Frame(FrameLength);
        }
        else if (command == "look")
        {
            Console.WriteLine("scene " + Engine.scene);
            foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) Console.WriteLine(o.name + " " + o.transform.position);
            if (car) Console.WriteLine("score " + car.score);
        }
        else Console.WriteLine("can't do that here: " + line);
    }

    /// <summary>
    /// Invariant culture keeps "0.5" a half whatever the machine's locale, and NumberStyles.Float
    /// also accepts a sign and an exponent.
    /// </summary>
    static bool Number(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    static void Fire(EventTrigger trigger, EventTriggerType id)
    {
        // The matching entries are copied first, so a callback that changes the list doesn't
        // disturb the loop; each gets a new PointerEventData.
        foreach (var entry in trigger.triggers.Where(e => e.eventID == id).ToList()) entry.callback.Invoke(new PointerEventData());
    }

    static void Build(string scene)
    {
        // Every name but "Menu" builds the same level, so Level1 to Level5 share one layout.
        if (scene == "Menu") Menu();
        else Level();
    }

    /// <summary>
    /// The parent is set before the local position, so x, y and z are relative to the parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        o.SetActive(active);
        return o;
    }

    static GameObject Button(string name, GameObject parent, UnityAction click)
    {
        var o = Make(name, parent);
        o.AddComponent<Button>().onClick.AddListener(click);
        return o;
    }

    static void Menu()
    {
        // While Build runs, Engine holds back Awake and OnEnable until the whole scene exists, so
        // the script fields filled in below are set before the scripts first run; the chained
        // assignments give menu and picker the same objects.
        var menuScript = Make("mainmenuscript");
        var menu = menuScript.AddComponent<MainMenu>();
        // Inactive at first, the picker gets no Awake or OnEnable until its object is activated.
        var pickerScript = Make("levelSelectionScript", active: false);
        var picker = pickerScript.AddComponent<Levelselection>();
        menu.mainmenuscript = picker.mainMenuScript = menuScript;
        menu.levelselectioncript = picker.levelSelectionScript = pickerScript;
        menu.Loading = Make("Loading", active: false);
        menu.loadingtxt = picker.loadingtxt = Make("LoadingText", active: false);
        var panel = menu.MainMenupanel = picker.mainMenuPanel = Make("MainMenuPanel");
        menu.MMButtons = new[] { Button("Play", panel, menu.Play), Button("RateUs", panel, menu.RateUsButton),
            Button("MoreApps", panel, menu.MoreAppsButton), Button("InHouse", panel, menu.inhouse), Button("Facebook", panel, menu.facebook) };
        menu.exitdialoge = Make("ExitDialog", active: false);
        Button("Yes", menu.exitdialoge, menu.ExitDialogYesButton);
        Button("No", menu.exitdialoge, menu.ExitDialogNoButton);

        var levels = menu.levelselection = picker.levelSelectionPanel = Make("LevelSelectionPanel", active: false);
        // Buttons "1" to "5" each hold a child "Lock<n>"; n is a fresh value in each call, so each
        // button loads its own level, and levelButton[0] is level 1.
        picker.levelButton = Enumerable.Range(1, 5).Select(n =>
        {
            var b = Button(n.ToString(), levels, () => picker.LoadLevel(n.ToString()));
            Make("Lock" + n, b);
            return b.GetComponent<Button>();
        }).ToArray();
        Button("Back", levels, picker.BackButton);
        Button("Unlock", levels, picker.unlocklevelbutton);
        Button("Select", levels, picker.selectlevel);
        Button("Next", levels, picker.nextButtonFunction);
        picker.loadingBG1 = Make("LoadingBG1", active: false);
        picker.loadingBG2 = Make("LoadingBG2", active: false);
        picker.lockDialog = Make("LockDialog", active: false);
        Button("Ok", picker.lockDialog, picker.OkButtonClick);

        var showCar = Make("ShowCar");
        var camera = Make("MenuCamera", y: 3, z: -6);
        camera.AddComponent<Camera>();
        camera.AddComponent<MouseOrbitScript>().target = showCar.transform;
        Make("DragArea").AddComponent<EventTrigger>();
    }

    static void Level()
    {
        var car = Make("car");
        car.AddComponent<Collider>();
        var points = car.AddComponent<GetPoints>();
        points.foot = Make("foot", active: false);
        points.tri = Make("tri", active: false);
        points.particles = new[] { Make("hitParticle", active: false) };
        points.itemparticles = Enumerable.Range(1, 5).Select(n => Make("itemParticle" + n, active: false)).ToArray();
        // Prefabs are assets, not scene objects: they wait under an inactive holder at the origin.
        var assets = Make("assets", active: false);
        // Children of the inactive holder are not live, but Instantiate makes parentless copies
        // that keep the prefab's own active flag, so clones are live at once.
        points.prefab = Make("pointPrefab", assets).transform;
        points.itemprops = PropTags.Select(tag => Make(tag + "Item", assets)).ToArray();

        Thing("football", 0, 10);
        Thing("bottle", 5, 10);
        Thing("point", 10, 10);
        // Prop k sits at x = 5k, z = 20, turned 20k degrees about Y, so the last, detour, is at x
        // = 65 and turned 260 degrees.
        for (int k = 0; k < PropTags.Length; k++) Thing(PropTags[k], k * 5, 20).transform.rotation = Quaternion.Euler(0, k * 20, 0);
        Make("debris", x: -5).tag = "destroy";

        var heli = Make("helicopter", y: 20, z: 40);
        heli.AddComponent<AudioSource>();
        // The rotors are placed in the helicopter's space; with the helicopter unturned, the main
        // rotor is at (0, 22, 40) in the world.
        Make("rotor", heli, y: 2).AddComponent<Helefan>();
        Make("tailrotor", heli, z: -6).AddComponent<HeleSmallFan>();

        var cutscene = Make("cutscene", z: 30);
        // This Collider is what "enter cutscene" hands to the car's behaviours.
        cutscene.AddComponent<Collider>();
        var logic = cutscene.AddComponent<HelecopterLogic>();
        logic.hele = heli;
        logic.maincam = Make("MainCamera", y: 3, z: -6);
        logic.maincam.AddComponent<Camera>();
        logic.maincam.AddComponent<MouseOrbitScriptGamePlay>().target = car.transform;
        logic.helecam = Make("HeliCamera", y: 25, z: 30);
        logic.fadeinimage = Make("FadeIn", active: false);
        logic.fadeoutimage = Make("FadeOut", active: false);
        logic.camerashow = Make("ShowCamera", active: false, y: 10, z: 20);
        logic.controols = Make("Controls");
        logic.text1 = Make("Caption1", active: false);
        logic.text2 = Make("Caption2", active: false);
        logic.text3 = Make("Caption3", active: false);
        logic.text4 = Make("Caption4", active: false);
        Make("DragArea").AddComponent<EventTrigger>();
    }

    /// <summary>Something to strike, named and tagged alike, with a Collider.</summary>
    static GameObject Thing(string name, float x, float z)
    {
        var o = Make(name, x: x, z: z);
        // Name and tag agree, so the word that names a Thing in a command is also the tag its
        // scripts compare against.
        o.tag = name;
        o.AddComponent<Collider>();
        return o;
    }
}
