// Host: drives the game as a player does, for the console program and the tests: boots into the menu,
// clicks window handlers, holds keys, waits, reads the screen, quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameHost
{
    // Set once `quit` ran (or the game asked to quit).
    public static bool Quitting { get; private set; }

    // Resets the engine, registers the scenes, keeps the saves in dataPath (SQUIRREL_DATA_PATH; null keeps the
    // current setting), loads Preload and runs frames until the menu is open, at most maxSeconds. True if it opened.
    public static bool Boot(string dataPath = null, float maxSeconds = 10f)
    {
        EngineHost.Reset();
        SceneKit.FilledImages.Clear();
        Quitting = false;
        if (dataPath != null)
        {
            Environment.SetEnvironmentVariable("SQUIRREL_DATA_PATH", dataPath);
        }
        Scenes.RegisterAll();
        SceneManager.LoadScene("Preload");
        for (float t = 0; t < maxSeconds; t += 0.02f)
        {
            EngineHost.Frame();
            if (MenuOpen())
            {
                return true;
            }
        }
        return false;
    }

    static bool MenuOpen()
    {
        WindowManager wm = Managers.windowManager;
        return wm != null && wm.levelName == "Menu" && wm.windowMenuObject.activeSelf;
    }

    public static void Wait(float seconds)
    {
        EngineHost.Run(seconds);
    }

    // Holds a key (a KeyCode name such as UpArrow, W or Space) down for the seconds, then lets it go.
    public static void Hold(string key, float seconds)
    {
        if (!Enum.TryParse(key, true, out KeyCode code) || !Enum.IsDefined(typeof(KeyCode), code))
        {
            throw new ArgumentException("unknown key " + key);
        }
        EngineHost.SetKey(code, true);
        EngineHost.Run(seconds);
        EngineHost.SetKey(code, false);
    }

    // Calls the public handler "Component.Method" on the active object carrying that component, as a button's
    // listener does; arg, if given, is converted to the handler's parameter type (int, float, bool, string, enum).
    public static void Click(string handler, string arg = null)
    {
        int dot = handler.IndexOf('.');
        if (dot <= 0)
        {
            throw new ArgumentException("expected Component.Method, got " + handler);
        }
        string typeName = handler.Substring(0, dot);
        string methodName = handler.Substring(dot + 1);
        Type type = FindComponentType(typeName) ?? throw new ArgumentException("unknown component " + typeName);
        Component target = Resources.FindObjectsOfTypeAll(type).OfType<Component>()
            .FirstOrDefault(c => c != null && c.gameObject.activeInHierarchy)
            ?? throw new ArgumentException("no active object carries " + typeName);

        int argCount = arg == null ? 0 : 1;
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => m.Name == methodName)
            .FirstOrDefault(m => m.GetParameters().Length == argCount
                || (m.GetParameters().Length > argCount && m.GetParameters().Skip(argCount).All(p => p.IsOptional)))
            ?? throw new ArgumentException(typeName + " has no public " + methodName + " taking " + argCount + " argument(s)");

        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            values[i] = i < argCount ? Convert(arg, parameters[i].ParameterType) : parameters[i].DefaultValue;
        }
        try
        {
            method.Invoke(target, values);
        }
        catch (TargetInvocationException e)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    // Drags the active Slider on the object of that name to the value; its On Value Changed calls the handler.
    public static void Slide(string name, float value)
    {
        Slider slider = Live<Slider>().FirstOrDefault(s => s.name == name)
            ?? throw new ArgumentException("no active slider " + name);
        slider.value = value;
    }

    static Type FindComponentType(string name)
    {
        Assembly[] assemblies = { typeof(Managers).Assembly, typeof(GameObject).Assembly };
        return assemblies.SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
    }

    static object Convert(string value, Type type)
    {
        if (type.IsEnum)
        {
            return Enum.Parse(type, value, true);
        }
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    // What the screen shows: each active Text with its text, each active bar (filled Image) with its fill,
    // each active interactable Button, each active Slider with its value, by their paths in the hierarchy.
    public static List<string> Screen()
    {
        var lines = new List<string>();
        foreach (Text text in Live<Text>())
        {
            lines.Add("text   " + Path(text) + ": " + text.text.Replace("\n", "\\n"));
        }
        foreach (Image image in Live<Image>().Where(SceneKit.FilledImages.Contains))
        {
            lines.Add("fill   " + Path(image) + ": " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        }
        foreach (Button button in Live<Button>().Where(b => b.interactable))
        {
            lines.Add("button " + Path(button));
        }
        foreach (Slider slider in Live<Slider>())
        {
            lines.Add("slider " + Path(slider) + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        return lines;
    }

    static IEnumerable<T> Live<T>() where T : Behaviour
    {
        return Resources.FindObjectsOfTypeAll(typeof(T)).OfType<T>().Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy);
    }

    // The object's path from its root; the UI root "Canvas" is left out.
    public static string Path(Component component)
    {
        var parts = new List<string>();
        for (Transform t = component.transform; t != null; t = t.parent)
        {
            parts.Insert(0, t.name);
        }
        if (parts.Count > 1 && parts[0] == "Canvas")
        {
            parts.RemoveAt(0);
        }
        return string.Join("/", parts);
    }

    // OnApplicationQuit to the game (it saves), then no more commands.
    public static void Quit()
    {
        EngineHost.Quit();
        Quitting = true;
    }

    // Runs one command line; returns what it prints (empty for none).
    public static string Execute(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return "";
        }
        try
        {
            string result = Run(words);
            if (EngineHost.QuitRequested && !Quitting)
            {
                Quit();
                result += (result.Length > 0 ? "\n" : "") + "the game quit";
            }
            return result;
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException || e is InvalidCastException)
        {
            return "error: " + e.Message;
        }
        catch (Exception e)
        {
            return "error: " + e.GetType().Name + " in " + line + ": " + e;
        }
    }

    static string Run(string[] words)
    {
        switch (words[0])
        {
            case "wait" when words.Length == 2:
                Wait(Seconds(words[1]));
                return "";
            case "hold" when words.Length == 3:
                Hold(words[1], Seconds(words[2]));
                return "";
            case "click" when words.Length == 2 || words.Length == 3:
                Click(words[1], words.Length == 3 ? words[2] : null);
                return "clicked " + words[1] + (words.Length == 3 ? " " + words[2] : "");
            case "slide" when words.Length == 3:
                Slide(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                return "";
            case "screen" when words.Length == 1:
                var text = new StringBuilder("--- screen: " + SceneManager.GetActiveScene().name
                    + string.Format(CultureInfo.InvariantCulture, ", {0:0.00} s ---", Time.time));
                foreach (string l in Screen())
                {
                    text.Append('\n').Append(l);
                }
                return text.ToString();
            case "quit" when words.Length == 1:
                Quit();
                return "quit";
            default:
                return "error: unknown command '" + string.Join(" ", words)
                    + "' (wait <s> | hold <key> <s> | click <Component>.<Method> [arg] | slide <Slider> <value> | screen | quit)";
        }
    }

    static float Seconds(string value)
    {
        float seconds = float.Parse(value, CultureInfo.InvariantCulture);
        if (seconds < 0 || float.IsNaN(seconds) || float.IsInfinity(seconds))
        {
            throw new ArgumentException("seconds must be 0 or more: " + value);
        }
        return seconds;
    }
}
