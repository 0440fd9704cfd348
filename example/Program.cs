// The start: does the engine's part. It loads the scene, runs a frame, opens the home page, then
// hands the player's taps, one command a line from standard input, to the scripts and prints the
// screen after a frame, until the input ends or the game quits.
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    private const string Commands = "Commands: home, characters, toggle N, name TEXT, tap ShaiZi|Create|Select|UnLock, exit, "
        + "sound on|off, wait S, smoke, gizmo solid|wire, target X Z, tween D L";

    public static void Main()
    {
        // quit becomes true only through Application.quitting. tasksAwake makes the tasks' OnAwake
        // run once, before their first OnUpdate.
        bool quit = false, tasksAwake = false;
        // The handler is subscribed before the scene loads, so a quit raised by any script, even
        // while loading, stops the loop.
        Application.quitting += () => quit = true;
        GameScene scene = GameScene.Load();
        // This frame runs Start and Update on what is active. The home page is still inactive, so
        // its Awake and OnEnable run when it opens below and its Start on the next frame.
        EngineLoop.Frame();
        scene.Home.gameObject.SetActive(true);
        Show(scene);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // The line splits into the command and the rest: "name Sir Bob" gives arg "Sir Bob",
            // and with no space arg is empty.
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "home":
                case "characters":
                    // Both pages close first. SetActive ignores an unchanged value, so this lets
                    // reopening the page already shown still run its OnDisable and OnEnable.
                    scene.Characters.gameObject.SetActive(false);
                    scene.Home.gameObject.SetActive(false);
                    (words[0] == "home" ? scene.Home.gameObject : scene.Characters.gameObject).SetActive(true);
                    break;
                case "toggle":
                    // arg must be a number from 0 to 2. Anything else throws, and the exception
                    // ends the program.
                    Toggle toggle = scene.Characters.CharacterItems[int.Parse(arg)];
                    // The loop acts like a toggle group: only the chosen toggle is on, and then
                    // the panel's handler runs.
                    foreach (Toggle other in scene.Characters.CharacterItems)
                        other.isOn = other == toggle;
                    scene.Characters.OnToggleValueChanged(toggle);
                    break;
                case "name":
                    scene.Characters.NameInputField.text = arg;
                    break;
                case "tap":
                    // arg is the name the panel's handler receives, such as ShaiZi, Create, Select
                    // or UnLock.
                    scene.Characters.OnButtonClickedHandler(arg);
                    break;
                case "exit":
                    scene.Home.ExitGame();
                    break;
                case "sound":
                    // Any word other than on turns sound off.
                    UnitZ.dataManager.AudioOn = arg == "on";
                    break;
                case "wait":
                    // Frames run until the clock reaches the end, each adding 1/64 s. So "wait 1"
                    // runs 64 frames, plus the usual frame after the switch.
                    for (float end = Time.time + float.Parse(arg); Time.time < end;)
                        EngineLoop.Frame();
                    break;
                case "smoke":
                    scene.Smoke.Stop();
                    break;
                case "gizmo":
                    scene.Gizmo.ShowSolid = arg == "solid";
                    // OnDrawGizmos is called by name on every script on the crate, so the gizmo
                    // reports what it would draw.
                    scene.Gizmo.gameObject.SendMessage("OnDrawGizmos");
                    break;
                case "target":
                    string[] xz = arg.Split(' ');
                    scene.Target.transform.position = new Vector3(float.Parse(xz[0]), 0, float.Parse(xz[1]));
                    // The first target command wakes every task once. After that, every target
                    // command gives each task one OnUpdate, and its status is printed.
                    if (!tasksAwake)
                        foreach (Task task in scene.Tasks)
                            task.OnAwake();
                    tasksAwake = true;
                    foreach (Task task in scene.Tasks)
                        Console.WriteLine(task.GetType().Name + ": " + task.OnUpdate());
                    // This prints what WithInSight stored in its shared target, or "none" while
                    // that is empty.
                    Console.WriteLine("stored target: " + (scene.Sight.target.Value ? scene.Sight.target.Value.gameObject.name : "none"));
                    break;
                case "tween":
                    string[] dl = arg.Split(' ');
                    // The arguments are a duration in seconds and a loop count, where -1 means
                    // endless.
                    PlayTween(float.Parse(dl[0]), int.Parse(dl[1]));
                    break;
                default:
                    Console.WriteLine(Commands);
                    break;
            }
            // Every command, known or not, is followed by one frame, so Update and timers see it
            // before the screen is printed.
            EngineLoop.Frame();
            Show(scene);
        }
        // The loop also ends when input runs out. Only a quit prints this message.
        if (quit)
            Console.WriteLine("The game has quit.");
    }

    /// <summary>Plays the tween frame by frame (an endless one for two loops), rewinds it, then kills it.</summary>
    private static void PlayTween(float duration, int loops)
    {
        Tween tween = new Tween(duration, loops);
        List<KeyValuePair<string, CustomYieldInstruction>> waits = new List<KeyValuePair<string, CustomYieldInstruction>>
        {
            new("WaitForStart", new DOTweenCYInstruction.WaitForStart(tween)),
            new("WaitForPosition " + duration / 2, new DOTweenCYInstruction.WaitForPosition(tween, duration / 2)),
            new("WaitForElapsedLoops 1", new DOTweenCYInstruction.WaitForElapsedLoops(tween, 1)),
            new("WaitForCompletion", new DOTweenCYInstruction.WaitForCompletion(tween)),
            new("WaitForRewind", new DOTweenCYInstruction.WaitForRewind(tween)),
            new("WaitForKill", new DOTweenCYInstruction.WaitForKill(tween)),
        };
        float start = Time.time;
        // check removes each wait whose MoveNext returns false and prints how long after start it
        // ended, so each wait is reported once. moment marks waits that end on Rewind or Kill.
        Action<string> check = moment => waits.RemoveAll(wait =>
        {
            if (wait.Value.MoveNext())
                return false;
            Console.WriteLine(wait.Key + " ends at " + (Time.time - start) + " s" + moment);
            return true;
        });
        // The loop runs until the tween completes, or, for an endless tween, until two loops are
        // done. With D 1 and L 2 that is 128 frames of 1/64 s.
        while (!tween.IsComplete() && (loops >= 0 || tween.CompletedLoops() < 2))
        {
            // The frame moves Time.time on by one step, and then the tween moves by the same step,
            // so the printed times are whole frames since start.
            EngineLoop.Frame();
            tween.Update(Time.deltaTime);
            check("");
        }
        // Rewind and Kill each get their own check, so waits ending on them are told apart from
        // those ending during play.
        tween.Rewind();
        check(", on Rewind");
        tween.Kill();
        check(", on Kill");
    }

    private static void Show(GameScene scene)
    {
        HomePage home = scene.Home;
        // Each page prints only while it is open. The crate and music lines always print.
        if (home.gameObject.activeSelf)
        {
            Console.WriteLine("[Home] name " + Label(home.NameLabel) + ", coins " + Label(home.CoinLabel) + ", grade " + Label(home.GradeLabel)
                + ", type " + Label(home.TypeLabel) + ", start level " + Label(home.LevelNameLabel));
            Console.WriteLine("  pictures: " + Picture(home.CharacterShortcut) + ", " + Picture(home.RolePreview) + ", "
                + Picture(home.RoleTypeIcon) + ", " + Picture(home.LevelIcon));
            Console.WriteLine("  visible: " + Visible(home.NoRolePanel, home.ButtonGroup, home.AvatarInfo));
        }
        ChangeCharacterPanel panel = scene.Characters;
        if (panel.gameObject.activeSelf)
        {
            Console.WriteLine("[Characters] " + panel.TitleLabel.text + ": " + panel.TypeLabel.text + ", " + scene.InfoLabel.text
                + ", " + Picture(panel.CharacterPreview) + "; coins " + panel.CoinLabel.text);
            Console.WriteLine("  name " + Label(panel.NameInputField.textComponent) + (panel.NameInputField.enabled ? "" : " (fixed)")
                + ", dice " + (panel.ShaiZi.interactable ? "on" : "off")
                + ", price " + (panel.PriceLabel.transform.parent.gameObject.activeSelf ? panel.PriceLabel.text : "-"));
            List<GameObject> parts = new List<GameObject>();
            foreach (Button button in panel.Buttons)
                parts.Add(button.gameObject);
            string heroes = "";
            // Each hero index is marked "(on)" for the toggle that is on and "(locked)" while its
            // Lock object is active.
            for (int i = 0; i < panel.CharacterItems.Length; i++)
                heroes += " " + i + (panel.CharacterItems[i].isOn ? "(on)" : "")
                    + (panel.CharacterItems[i].GetComponent<CharacterItem>().LockImg.activeSelf ? "(locked)" : "");
            Console.WriteLine("  visible: " + Visible(parts.ToArray()) + "; heroes:" + heroes);
        }
        if (scene.MessageBox.gameObject.activeSelf)
            Console.WriteLine("[Message] " + scene.MessageBox.Label.text);
        Console.WriteLine("[Crate] smoke " + (scene.Smoke.isStopped ? "stopped" : "playing") + ", light " + (scene.Light.enabled ? "on" : "off"));
        Console.WriteLine("[Music] " + (scene.Music.isPlaying ? "playing" : "not playing") + (scene.Music.mute ? ", muted" : ""));
    }

    /// <summary>
    /// A hidden label prints as "-".
    /// </summary>
    private static string Label(Text text) => text.gameObject.activeSelf ? text.text : "-";

    /// <summary>
    /// A hidden image, or one without a sprite, prints as "-"; otherwise the sprite's name is
    /// printed.
    /// </summary>
    private static string Picture(Image image) => image.gameObject.activeSelf && image.sprite ? image.sprite.name : "-";

    /// <summary>
    /// The result names the active objects among parts, or "none" when no object in parts is
    /// active.
    /// </summary>
    private static string Visible(params GameObject[] parts)
    {
        List<string> names = new List<string>();
        foreach (GameObject part in parts)
            if (part.activeSelf)
                names.Add(part.name);
        return names.Count > 0 ? string.Join(", ", names) : "none";
    }
}
