// The example: it does the engine's part for the scripts in src/. Each line it reads stands for
// what the engine would deliver (a button press, a touch, a trigger, a collision, a key), one frame
// runs after it, and then it prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Game
{
    /// <summary>
    /// Game time per simulated frame, in seconds; every command advances one such frame and "wait"
    /// runs as many as fit.
    /// </summary>
    const float frame = 0.02f;

    public static void Main()
    {
        // Show formats its floats through string interpolation, which uses the current culture;
        // the invariant culture keeps a '.' decimal point on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        Console.WriteLine(Show());
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            // A bad line (an unknown object, a missing argument, text that is not a number) throws
            // here, and only its message is printed; the screen is still shown afterwards.
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            Console.WriteLine(Show());
        }
    }

    public static void Start()
    {
        Engine.build = Scene.Build;
        Engine.Load();
        // The first frame runs Awake and Start on the scripts of active objects, so the first
        // state shown is what they set up.
        Engine.Frame(frame);
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "touch":
            case "drag":
                // The previous position is kept so a drag can send the movement since the last
                // touch or drag: "touch 200 250" then "drag 300 150" sends (100, -100).
                var last = UICamera.lastTouchPosition;
                UICamera.lastTouchPosition = new Vector2(Number(words[1]), Number(words[2]));
                if (words[0] == "touch")
                {
                    Find("direksiyon").SendMessage("OnPress", true);
                }
                else
                {
                    Find("direksiyon").SendMessage("OnDrag", new Vector2(UICamera.lastTouchPosition.x - last.x, UICamera.lastTouchPosition.y - last.y));
                }
                break;
            case "lift":
                Find("direksiyon").SendMessage("OnPress", false);
                break;
            case "enter":
            case "exit":
                // The named object's Collider, or null if it has none, goes to the ParkCollider of
                // the level that is open; Level throws when no level object is active.
                var collider = Find(words[1]).GetComponent<Collider>();
                Level().GetComponentInChildren<ParkCollider>().gameObject.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider);
                break;
            case "hit":
                var collision = new Collision { gameObject = Find(words[1]) };
                Level().GetComponentInChildren<GameOverCollider>().gameObject.SendMessage("OnCollisionEnter", collision);
                break;
            case "back":
                // Input.GetKeyUp sees this only during the frame that ends this command, and that
                // frame then clears it.
                Engine.ReleaseKey(KeyCode.Escape);
                break;
            case "wait":
                // Runs frames until their total reaches the number, then returns without the extra
                // frame: "wait 0.05" runs three (at 0, 0.02 and 0.04), and "wait 0" runs none.
                for (float t = 0; t < Number(words[1]); t += frame)
                {
                    Engine.Frame(frame);
                }
                return;
            case "screen":
                Screen.width = (int)Number(words[1]);
                Screen.height = (int)Number(words[2]);
                break;
            default:
                // A button press: NGUI sends the button to the object whose script has the method.
                var button = Find(words[1]);
                var target = Engine.Objects().FirstOrDefault(o => o.activeInHierarchy && o.GetComponents<MonoBehaviour>()
                    .Any(b => b.GetType().GetMethod(words[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null));
                if (target == null)
                {
                    throw new ArgumentException("no script on screen has " + words[0]);
                }
                target.SendMessage(words[0], button);
                break;
        }
        // This frame lets Update, coroutines and any pending scene reload act on the command
        // before Show reads the state.
        Engine.Frame(frame);
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name)
    {
        // Only objects active in the hierarchy match, so a button on a hidden panel counts as
        // absent.
        var found = GameObject.Find(name);
        if (found == null)
        {
            throw new ArgumentException("nothing named " + name + " is on screen");
        }
        return found;
    }

    static GameObject Level()
    {
        // mevcutLevel 0 names "Level0", which Scene never builds, so Find throws.
        return Find("Level" + Menu.mevcutLevel);
    }

    public static string Show()
    {
        // Reads the Scene statics, which each rebuild reassigns; panels and cameras are listed by
        // their own flag, not their parents'.
        var m = Scene.menu;
        var on = new[] { m.menuPanel, m.levelPanel, m.aracPanel, m.pausePanel, m.gameOverMenuPanel, m.endLevelMenuPanel, m.mainCamera, m.menuCamera }
            .Where(o => o.activeSelf).Select(o => o.name);
        // A level counts as open when its own flag is on, and as unlocked when its PlayerPrefs key
        // holds "true".
        var open = Enumerable.Range(1, 40).Where(i => Scene.levels.transform.FindChild("Level" + i).gameObject.activeSelf);
        var unlocked = Enumerable.Range(1, 40).Where(i => PlayerPrefs.GetString("levelKilit" + i) == "true");
        return $"  on: {string.Join(", ", on)} | open level: {string.Join(" ", open)} (mevcutLevel {Menu.mevcutLevel})\n"
            + $"  gear {Scene.vites.spriteName}, handbrake {Scene.elfreni.spriteName}, brake lights {On(m.stopLambalar.activeSelf)}, "
            + $"parking {m.parking.mainTexture?.name ?? "none"}, handbrake hint {On(Scene.elfreniGoster.activeSelf)}\n"
            + $"  wheel {Scene.wheel.transform.rotation.eulerAngles.z} (scaled {CarSteeringWheel.wheelAngleScaledToOne}) | ileri {AracKontrol.ileri} "
            + $"elfreni {AracKontrol.elfreni} sol {AracKontrol.sol} geri {AracKontrol.geri} elFreniCekti {AracKontrol.elFreniCekti}\n"
            + $"  kameraDegis {Menu.kameraDegis} pauseEt {Menu.pauseEt} parkDurum {ParkCollider.parkDurum} birTarafCarpti {Menu.birTarafCarpti}\n"
            + $"  viewport {On(Scene.viewport.enabled)}: {Scene.viewport.rect}, size {Scene.viewport.orthographicSize}\n"
            + $"  unlocked: {string.Join(" ", unlocked)} | AdmobTamEkran '{PlayerPrefs.GetString("AdmobTamEkran")}' ResetCar '{PlayerPrefs.GetString("ResetCar")}'";
    }

    static string On(bool value)
    {
        return value ? "on" : "off";
    }
}
