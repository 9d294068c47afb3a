// The two scenes of the build, made in code since engine scene files are not written here: named
// objects carrying the src/ components, with the fields that the scripts use wired as the editor
// would wire them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static GameObject[] herds;
    static readonly HashSet<GameObject> landed = new HashSet<GameObject>();
    static Collider truck, ground, hazard;
    static GameObject goal;

    static GameObject Make(string name, bool active = true, string tag = "Untagged", GameObject parent = null)
    {
        var obj = new GameObject(name) { tag = tag };
        obj.SetActive(active);
        if (parent != null)
            obj.transform.parent = parent.transform;
        return obj;
    }

    static T Add<T>(string name) where T : Component, new()
    {
        return Make(name).AddComponent<T>();
    }

    /// <summary>
    /// The sound toggle with its two icons: in the menu, and in the level's pause panel, where it
    /// restores the sound setting each time the level loads.
    /// </summary>
    static void SoundCanvas()
    {
        var canvas = Add<MainMenuCanvasScript>("SoundCanvas");
        canvas.soundOn = Make("soundOn", parent: canvas.gameObject);
        canvas.soundOff = Make("soundOff", parent: canvas.gameObject);
    }

    public static void BuildMainMenu()
    {
        var menu = Add<MainMenu>("MainMenu");
        menu.MainMenuPanel = Make("MainMenuPanel");
        menu.LevelPanel = Make("LevelPanel");
        menu.QuitDb = Make("QuitDb", false);
        menu.MainMenuButton = Make("MainMenuButton");
        menu.RateButton = Make("RateButton");
        // Level 1 has no lock, so its overlay starts off.
        menu.LockedArr = Enumerable.Range(1, 10).Select(n => Make("Lock" + n, n > 1, parent: menu.LevelPanel)).ToArray();
        SoundCanvas();
        var music = Make("music");
        music.AddComponent<AudioSource>().Play();
        music.AddComponent<SOund2>();
        Add<soun>("soun").dum = Make("dum", false);
        Add<isaddss>("isaddss");
    }

    public static void BuildCargoTruck()
    {
        var gui = Add<game_gui>("game_gui");
        gui.Levels = Enumerable.Range(1, 10).Select(n => Make("Level" + n)).ToArray();
        var car = Make("truck", tag: "Player");
        truck = car.AddComponent<Collider>();
        car.AddComponent<collide>().GameLose = Make("GameLose", false);
        gui.PlayerCar = car.transform;
        gui.Env = Make("Env");
        gui.GreenEnv = Make("GreenEnv");
        gui.DesertEnv = Make("DesertEnv");
        gui.SnowEnv = Make("SnowEnv");
        gui.GreenObj = Make("GreenObj");
        gui.diffobj = Make("diffobj", false);
        gui.DesertObj = Make("DesertObj", false);
        gui.D_light = Make("D_light");
        gui.newgreenobj = Make("newgreenobj", false);
        gui.SnowSky = new Material("SnowSky");
        gui.DesertSky = new Material("DesertSky");
        gui.GreenSky = new Material("GreenSky");
        gui.night = new Material("night");
        herds = new[] { gui.goat = Herd("goat"), gui.cow = Herd("cow"), gui.sheep = Herd("sheep") };
        landed.Clear();
        gui.Level_No = Add<Text>("Level_No");
        gui.WoodText = Add<Text>("WoodText");
        gui.TimeText = Add<Text>("TimeText");
        gui.WinDialogbox = Make("WinDialogbox", false);
        gui.OverDialogbox = Make("OverDialogbox", false);
        gui.PausePanel = Make("PausePanel", false);
        gui.belt_sound = Make("belt_sound");
        gui.belt_sound.AddComponent<AudioSource>().Play();
        gui.Particle = Make("Rain", tag: "Rain");
        gui.Snow_Particle = Make("SnowFalling", tag: "SnowFalling");
        goal = Make("goal");
        goal.AddComponent<truck_collision>().WinDialogbox = gui.WinDialogbox;
        ground = Make("ground", tag: "ground").AddComponent<Collider>();
        hazard = Make("hazard", tag: "T1").AddComponent<Collider>();
        SoundCanvas();
    }

    static GameObject Herd(string kind)
    {
        var herd = Make(kind);
        for (int n = 1; n <= 8; n++)
            Make(kind + n, parent: herd).AddComponent<Wood_Collosion>();
        return herd;
    }

    /// <summary>
    /// The next animal of the herd that the level switched on lands, touching the ground at two
    /// points.
    /// </summary>
    static void Fall()
    {
        var herd = herds.FirstOrDefault(h => h.activeInHierarchy);
        var animal = PlayerLoop.objects.FirstOrDefault(o => herd != null && o.transform.parent == herd.transform && !landed.Contains(o));
        if (animal == null)
        {
            Console.WriteLine("no animal left to fall");
            return;
        }
        landed.Add(animal);
        var contact = new ContactPoint { otherCollider = ground };
        animal.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { contact, contact } });
    }

    /// <summary>
    /// The input of a play command (fall, goal, crash), or null for another word.
    /// </summary>
    public static Action Play(string command)
    {
        switch (command)
        {
            case "fall": return Fall;
            case "goal": return () => goal.SendMessage("OnTriggerEnter", truck);
            case "crash": return () => truck.gameObject.SendMessage("OnTriggerEnter", hazard);
            default: return null;
        }
    }
}
