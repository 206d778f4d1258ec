// The start: does Unity's part. Builds the scene the editor would hold, then reads one command a line
// and runs frames of the stand-in engine at 60 a second.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// The player car that Build makes. Hit, Heading, Trail, Status and Show all read it, so Build
    /// must run before any command.
    /// </summary>
    public static GameObject Car;
    public static ETCJoystick Joystick;
    public static UI_GameIng Panel;
    /// <summary>
    /// Every object made through New since the last Build. Show leaves these out, so it lists only
    /// what the game spawned afterwards.
    /// </summary>
    private static readonly List<GameObject> Built = new List<GameObject>();
    /// <summary>
    /// Labels and Goals are indexed by task type minus one, so type 4 gets the fourth label and a
    /// goal of 100.
    /// </summary>
    private static readonly string[] Labels = { "摧毁车辆", "拦截导弹", "连击", "得分", "扣血上限", "撞到建筑", "拾取道具" };
    private static readonly int[] Goals = { 2, 1, 5, 100, 2, 1, 2 };

    public static void Main(string[] args)
    {
        // With no argument, the first car in the config is used. Reading DataRead.Instance loads
        // that config on first use.
        string car = args.Length > 0 ? args[0] : DataRead.Instance.carRoot.Links[0].CarResources;
        TouchMode mode = TouchMode.ETC摇杆;
        // A car name that is not in the config, or a second argument that is not a TouchMode name
        // or number (Enum.TryParse takes "1" as LRTouch), prints a message and ends with exit code
        // 1.
        if (!DataRead.Instance.carRoot.Links.Exists(l => l.CarResources == car))
            Console.WriteLine("no car named " + car + " in the car config");
        else if (args.Length > 1 && !Enum.TryParse(args[1], out mode))
            Console.WriteLine("no touch mode " + args[1] + "; ETC摇杆 or LRTouch");
        else
        {
            Build(car, mode);
            Console.WriteLine(Status());
            // Reads until standard input ends, so a piped file of commands runs in full and then
            // the program exits.
            for (string line; (line = Console.ReadLine()) != null;)
            {
                // Blank lines are skipped because Run reads the first word and would throw on an
                // empty split.
                if (line.Trim() == "") continue;
                // A bad command, such as one missing an argument or naming an unknown key, is
                // reported, and the loop goes on to the next line.
                try { Console.WriteLine(Run(line)); }
                catch (Exception e) { Console.WriteLine("could not run \"" + line + "\": " + e.Message); }
            }
            return;
        }
        Environment.ExitCode = 1;
    }

    private static GameObject New(string name, Transform parent = null)
    {
        // Made through New so that Built can tell scene objects from spawned ones. A null parent
        // leaves the object at the root.
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent);
        Built.Add(obj);
        return obj;
    }

    /// <summary> A new scene, as the editor holds it, with the car of that name. </summary>
    public static void Build(string car, TouchMode mode)
    {
        // Clears objects, coroutines, tweens, input and the clock, so a second Build starts again
        // at t=0.
        Host.Reset();
        Built.Clear();
        // GameManage is added before the floor because Controllerfloor's Awake, which runs inside
        // AddComponent, stores itself on GameManage.Instance.
        GameObject manage = New("GameManage");
        manage.AddComponent<AudioSource>();
        GameManage game = manage.AddComponent<GameManage>();
        manage.AddComponent<AudioManage>();
        game.touchMode = mode;
        New("Floor").AddComponent<Controllerfloor>();
        Joystick = New("Joystick").AddComponent<ETCJoystick>();
        Car = New(car);
        Car.AddComponent<MeshRenderer>();
        Car.AddComponent<PlayerControl>();
        // GameManage.Start reads Player on the first frame, so Player must be set before any
        // command runs.
        game.Player = Car;
        Panel = New("UI_GameIng").AddComponent<UI_GameIng>();
        for (int type = 1; type <= 7; type++)
        {
            // Each row gets its Text as child 0 and its Icon as child 1. Show reads them back in
            // that order.
            GameObject row = New("Task" + type, Panel.transform);
            row.AddComponent<Image>();
            New("Text", row.transform).AddComponent<Text>().text = Labels[type - 1];
            New("Icon", row.transform).AddComponent<Image>();
            row.AddComponent<Task>().OnStartTask(1, type, Goals[type - 1]);
        }
        // Places each row in TaskList RowHeight apart going down, so with the default of 60 the
        // third row sits at y=-120.
        Panel.Arrange();
        New("FPS").AddComponent<ShowFPS_OnGUI>();
    }

    private static float F(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

    private static void Frames(float seconds, float fps = 60)
    {
        // Runs round(seconds * fps) frames of 1/fps each, and at least one. For example, wait 0.5
        // gives 30 frames, and Frames(0) runs a single frame.
        for (int i = 0; i < Math.Max(1, Math.Round(seconds * fps)); i++) Host.Frame(1 / fps);
    }

    /// <summary> Runs one command and returns what it says, ending with the status line. </summary>
    public static string Run(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string said = "";
        switch (a[0])
        {
            case "wait": Frames(F(a[1]), a.Length > 2 ? F(a[2]) : 60); break;
            case "key":
                // The key is held for exactly one frame, so Input.GetKeyDown reports it only once.
                Host.Keys.Add(Enum.Parse<KeyCode>(a[1]));
                Frames(0);
                Host.Keys.Clear();
                break;
            case "touch":
                // The touch sits at the given x and at half the screen height (960 by integer
                // division), and it is held for the given number of seconds.
                Host.Touches.Add(new Touch { position = new Vector2(F(a[1]), Screen.height / 2) });
                Frames(F(a[2]));
                Host.Touches.Clear();
                break;
            case "mouse":
                Host.MouseHeld = true;
                Host.MousePosition = new Vector3(F(a[1]), Screen.height / 2, 0);
                Frames(F(a[2]));
                Host.MouseHeld = false;
                break;
            case "stick":
                // While the axis is non-zero, the joystick fires onMove every frame. Zeroing it
                // afterwards ends the push with the command.
                Joystick.axis = new Vector2(F(a[1]), F(a[2]));
                Frames(F(a[3]));
                Joystick.axis = new Vector2(0, 0);
                break;
            case "hit": Hit(a[1]); break;
            case "skill": said = "skill " + Car.GetComponent<PlayerControl>().Skills(a[1]) + "\n"; break;
            case "revive": GameManage.Instance.Revive(); break;
            case "again": GameManage.Instance.Again(); break;
            case "event": Raise(a[1], a.Length > 2 ? a[2] : null); break;
            case "show": said = Show(); break;
            // An unknown command returns only this message, without running a frame and without
            // the status line.
            default: return "unknown command: " + a[0] + " (wait, key, touch, mouse, stick, hit, skill, revive, again, event, show)";
        }
        return said + Status();
    }

    /// <summary> The host reports a contact with an object in front of the car. </summary>
    private static void Hit(string kind)
    {
        // A missile is tagged Trace too: PlayerControl takes hits only from Trace and Finish.
        GameObject other = new GameObject(kind) { tag = kind == "Missile" ? "Trace" : kind };
        // Places the object one unit ahead of the car along its current facing.
        other.transform.position = Car.transform.position + Car.transform.rotation * Vector3.forward;
        if (kind == "Missile")
            Car.SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
        else
        {
            // Sends Enter, runs one frame, then sends Stay, so the handlers see both messages with
            // a frame between them.
            Car.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
            Frames(0);
            Car.SendMessage("OnCollisionStay", new Collision { gameObject = other });
        }
        // One more frame lets the car react before the object is destroyed, so Show never lists
        // it.
        Frames(0);
        UnityEngine.Object.Destroy(other);
    }

    /// <summary> Raises a GameManage task event, as the game's other parts would. </summary>
    private static void Raise(string name, string value)
    {
        // The field is looked up by its exact public name, and an unknown name throws. A field
        // with no subscribers is null, so nothing is raised.
        Delegate handler = (Delegate)typeof(GameManage).GetField(name).GetValue(GameManage.Instance);
        // A plain Action has no type arguments, so the value is ignored. For Action<int>, "event
        // ComboNumber 3" passes 3, and a missing value throws because null cannot become an int.
        Type[] types = typeof(GameManage).GetField(name).FieldType.GetGenericArguments();
        handler?.DynamicInvoke(types.Select(t => Convert.ChangeType(value, t)).ToArray());
    }

    public static float Heading()
    {
        Vector3 f = Car.transform.rotation * Vector3.forward;
        // Gives the yaw in degrees from the forward vector: facing +z gives 0, and facing +x gives
        // 90.
        return Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Searches the car and its active children for the first object whose name starts with Effect.
    /// When there is none it gives null, which Status shows as "-".
    /// </summary>
    public static GameObject Trail() => Car.GetComponentsInChildren<Transform>(false).Select(t => t.gameObject).FirstOrDefault(o => o.name.StartsWith("Effect"));

    public static string Status()
    {
        PlayerControl player = Car.GetComponent<PlayerControl>();
        Material mat = Car.GetComponent<Renderer>().material;
        return $"t={Time.time:0.00} {GameManage.Instance.GameStatus} pos={Car.transform.position} heading={Heading():0.0} speed={player.Speed:0.00}"
             + $" hp={GameManage.Instance.Hp} shown={Car.GetComponent<MeshRenderer>().enabled} color={mat.color} queue={mat.renderQueue}"
             + $" invincible={player.isOnInvincible} trail={(Trail() ? Trail().name : "-")} tasks={UI_GameIng.Tasknum}";
    }

    private static string Show()
    {
        string s = "";
        // Offsets are in world axes relative to the car, so (0.00, 0.00, 5.00) is five units
        // further along z.
        foreach (GameObject o in Host.Objects.Where(o => o.activeInHierarchy && !Built.Contains(o)))
            s += "object " + o.name + " " + (o.transform.position - Car.transform.position) + "\n";
        foreach (Task t in Panel.GetComponentsInChildren<Task>(true))
            s += "task " + t.transform.GetChild(0).GetComponent<Text>().text + " icon=" + t.transform.GetChild(1).GetComponent<Image>().sprite?.name
               + " row=" + t.GetComponent<Image>().sprite?.name + " y=" + t.transform.localPosition.y + "\n";
        s += "gui " + string.Join(" ", GUI.Drawn) + "\n";
        foreach (AudioSource a in GameManage.Instance.GetComponentsInChildren<AudioSource>(true).Where(a => a.isPlaying))
            s += "sound " + a.clip.name + "\n";
        return s;
    }
}
