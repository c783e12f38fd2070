// The example: does Unity's part for the game's scripts. It registers the four scenes, creates the
// ad and analytics stand-ins that live across scenes, loads "MainMenu", runs frames of 1/60 s and
// takes typed commands, one a line, until quit, Application.Quit or the end of the input.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example
{
    public const float FrameLength = 1 / 60f;

    /// <summary>Settings: --saves DIR or ZOMBIE_SAVES; --promo URL or ZOMBIE_PROMO_URL.</summary>
    public static int Main(string[] args)
    {
        string Option(string flag, string variable)
        {
            int i = Array.IndexOf(args, flag);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable(variable);
        }
        Start(Option("--saves", "ZOMBIE_SAVES"), Option("--promo", "ZOMBIE_PROMO_URL"));
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string output = Run(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
        return 0;
    }

    /// <summary>Starts the game as Unity does: the stand-ins, then scene 0, loaded in one frame and started in the next.</summary>
    public static void Start(string savesFolder, string promoUrl)
    {
        Host.Reset();
        if (!string.IsNullOrEmpty(savesFolder)) Application.persistentDataPath = savesFolder;
        Scenes.PromoUrl = promoUrl ?? "";
        Scenes.Register();
        var plugins = new GameObject("Plugins");
        plugins.AddComponent<AdsManager>();
        plugins.AddComponent<InterstitialAdTest>();
        plugins.AddComponent<RewardedVideoAdTest>();
        plugins.AddComponent<AplovinAd>();
        plugins.AddComponent<AnalyticsManager>();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Host.Frame(FrameLength);
        Host.Frame(FrameLength);
    }

    /// <summary>Runs one typed command and gives back what it prints.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "click": Click(words[1], words.Skip(2).FirstOrDefault()); return "";
                case "key": Host.PressKey(Enum.Parse<KeyCode>(words[1])); Host.Frame(FrameLength); Host.Frame(FrameLength); return "";
                case "aim": Aim(string.Join(" ", words.Skip(1))); return "";
                case "wait": Wait(float.Parse(words[1])); return "";
                case "show": return Show();
                case null: return "";
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
        }
        return "commands: click Type.Method [number] | key Name | aim Name | wait seconds | show | quit";
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameLength) && !Host.QuitRequested; i++) Host.Frame(FrameLength);
    }

    /// <summary>
    /// Calls a public method on the scene's component of that type, as a UI button's click does, in
    /// the next frame; one more frame follows, so that a scene it loads has started.
    /// </summary>
    public static void Click(string typeAndMethod, string number = null)
    {
        int dot = typeAndMethod.LastIndexOf('.');
        string type = typeAndMethod.Substring(0, Math.Max(dot, 0)), method = typeAndMethod.Substring(dot + 1);
        MonoBehaviour target = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(m => m.GetType().Name == type || m.GetType().FullName == type);
        MethodInfo call = target?.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (number == null ? 0 : 1));
        if (call == null)
        {
            Console.WriteLine("no " + typeAndMethod + " in this scene");
            return;
        }
        object[] args = number == null ? null : new[] { Convert.ChangeType(float.Parse(number), call.GetParameters()[0].ParameterType) };
        Host.Frame(FrameLength, () =>
        {
            try { call.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        });
        Host.Frame(FrameLength);
    }

    /// <summary>Turns the main camera to face the nearest active object of that name (or a copy of it).</summary>
    public static void Aim(string name)
    {
        Transform camera = Camera.main.transform;
        Transform target = Object.FindObjectsOfType<Transform>().Where(t => t.name == name || t.name == name + "(Clone)")
            .OrderBy(t => Vector3.Distance(t.position, camera.position)).FirstOrDefault();
        if (target == null) Console.WriteLine("no " + name + " in this scene");
        else camera.LookAt(target);
    }

    /// <summary>The screen: the active scene, then each active text, button and image.</summary>
    public static string Show()
    {
        var screen = new StringBuilder("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            var text = t.GetComponent<Text>();
            var button = t.GetComponent<Button>();
            var image = t.GetComponent<Image>();
            if (text != null) screen.Append("\n  " + t.name + ": " + text.text);
            else if (button != null) screen.Append("\n  " + t.name + (button.interactable ? " (button)" : " (button, off)"));
            else if (image != null) screen.Append("\n  " + t.name + (image.fillAmount < 1 ? " (image " + Math.Round(image.fillAmount * 100) + "%)" : " (image)"));
        }
        return screen.ToString();
    }
}
