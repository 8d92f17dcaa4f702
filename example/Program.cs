// Does the engine's part for the game: loads "Home", then reads one command a line from standard input
// and runs one frame after each (see README.md for the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each stepped frame advances the clock by 1/60 s, so the wait command turns seconds into
    /// frames: "wait 0.5" steps round(0.5 × 60) = 30 frames.
    /// </summary>
    const double frame = 1.0 / 60;

    public static void Main()
    {
        // Stepping once after the load lets every Start in Home run before the first command is
        // read.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // Methods called through reflection wrap the real error in a
                // TargetInvocationException, so the inner message is printed; the loop goes on,
                // and the failed command's frame is not stepped.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("Home");
        Host.Step(frame);
    }

    public static void Run(string line)
    {
        // Splits into the command and at most one rest: "touch 100 200" gives "touch" and "100
        // 200".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                // The wait command steps its own frames and returns, skipping the step below;
                // "wait 0" steps none.
                for (int i = 0; i < Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 60); i++) Host.Step(frame);
                return;
            case "key":
                // Host.Step clears keyDown at the end of the frame, so the key reads as down only
                // during the one frame stepped below.
                Input.keyDown = Enum.Parse<KeyCode>(words[1]);
                break;
            case "touch":
                Touch(words.Length > 1 ? words[1].Split(' ') : null);
                break;
            case "show":
                Show(Host.roots, "");
                break;
            default:
                // Any other word is Type.Method with an optional argument; a word with no dot
                // fails on target[1] and is printed as an error.
                Click(words[0].Split('.'), words.Length > 1 ? words[1] : null);
                break;
        }
        Host.Step(frame);
    }

    // As a Button's On Click: a public method of the active component of that type, with its argument.
    static void Click(string[] target, string argument)
    {
        Type type = typeof(HomeManager).Assembly.GetType(target[0]) ?? throw new ArgumentException("no type " + target[0]);
        // Only the first active component of that type receives the call.
        UnityEngine.Object component = UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault() ?? throw new ArgumentException("no active " + target[0]);
        MethodInfo method = type.GetMethod(target[1]) ?? throw new ArgumentException("no method " + target[1]);
        // A PointerEventData parameter gets an empty event; every other parameter is converted
        // from the same argument text, so a value-type parameter with no argument throws.
        object[] arguments = method.GetParameters().Select(p => p.ParameterType == typeof(PointerEventData)
            ? new PointerEventData() : Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(component, arguments);
    }

    // As the event system: a touch that begins enters the pointer handlers, one that ends leaves them.
    static void Touch(string[] point)
    {
        bool held = Input.touches.Length > 0;
        Input.touches = point == null ? new Touch[0]
            : new[] { new Touch { position = new Vector2(float.Parse(point[0], CultureInfo.InvariantCulture), float.Parse(point[1], CultureInfo.InvariantCulture)) } };
        // Enter fires only when a touch begins and exit only when it ends; a touch given while one
        // is held just moves it.
        if (!held && point != null)
        {
            foreach (IPointerEnterHandler handler in UnityEngine.Object.FindObjectsOfType(typeof(IPointerEnterHandler))) handler.OnPointerEnter(new PointerEventData());
        }
        if (held && point == null)
        {
            foreach (IPointerExitHandler handler in UnityEngine.Object.FindObjectsOfType(typeof(IPointerExitHandler))) handler.OnPointerExit(new PointerEventData());
        }
    }

    static void Show(IEnumerable<GameObject> objects, string path)
    {
        // An inactive object is skipped with its whole subtree; each line is the path and name,
        // then the text in quotes, the sprite name in brackets, and "fill 0.25" style only when
        // fill is below 1.
        foreach (GameObject go in objects.Where(g => g.activeSelf))
        {
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Console.WriteLine(path + go.name + (text != null ? " \"" + text.text + "\"" : "")
                + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : "")
                + (image != null && image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ""));
            Show(go.transform.children.Select(c => c.gameObject), path + go.name + "/");
        }
    }
}
