using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part of starting the game: the content server on 127.0.0.1 with the setting
/// that points the game at it, the scene table, the first scene, and the commands that stand for
/// the user's taps.
/// </summary>
public sealed class Host : IDisposable
{
    public const string FirstScene = "Login";
    Stubs.ContentServer contentServer;

    /// <summary>The folder holding Game.csproj, found upward from the program.</summary>
    public static string RepoRoot
    {
        get
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Game.csproj"))) dir = dir.Parent;
            return dir == null ? Directory.GetCurrentDirectory() : dir.FullName;
        }
    }

    public void Boot(string _firstScene = FirstScene)
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")))
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(RepoRoot, ".gamedata"));
        contentServer = new Stubs.ContentServer(Path.Combine(RepoRoot, "content"));
        Environment.SetEnvironmentVariable("CONTENT_SERVER", contentServer.Url);
        Engine.Reset();
        PlayerPrefs.Reload();
        // A new process: the game's singletons and the client store start empty.
        foreach (Type type in typeof(PageBase).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsInitOnly && !field.IsLiteral && field.FieldType == type) field.SetValue(null, null);
        Bank.ClientData.ClearData();
        SceneTable.Register();
        SceneManager.Load(_firstScene);
        Engine.Step();
    }

    /// <summary>Runs one command; null means quit.</summary>
    public string Command(string _line)
    {
        string[] words = _line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        try
        {
            switch (words[0])
            {
                case "quit": return null;
                case "show": return Show();
                case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return "";
                case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), words[2]); Engine.Step(); return "";
                case "touch":
                    Finger(int.Parse(words[1]), (TouchPhase)Enum.Parse(typeof(TouchPhase), words[2]),
                        new Vector2(float.Parse(words[3], CultureInfo.InvariantCulture), float.Parse(words[4], CultureInfo.InvariantCulture)));
                    Engine.Step(); return "";
                case "gui": GUI.Press(string.Join(" ", words.Skip(1))); Engine.Step(); return "";
                case "call": string result = Call(words[1], words[2], words.Skip(3).ToArray()); Engine.Step(); return result;
                default: return "unknown command: " + words[0];
            }
        }
        catch (Exception ex)
        {
            return "error: " + (ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex).Message;
        }
    }

    /// <summary>The open pages and popups, with the text of every active Text and InputField under them.</summary>
    public string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (PageBase page in UnityEngine.Object.FindObjectsOfType<PageBase>())
        {
            if (page.uiBase == null || !page.uiBase.gameObject.activeInHierarchy) continue;
            sb.AppendLine((page.isPopup ? "popup " : "page ") + page.GetType().Name);
            foreach (Text text in page.uiBase.GetComponentsInChildren<Text>())
                if (!string.IsNullOrEmpty(text.text)) sb.AppendLine("  " + text.gameObject.name + ": " + text.text);
            foreach (InputField input in page.uiBase.GetComponentsInChildren<InputField>())
                sb.AppendLine("  " + input.gameObject.name + " [" + input.text + "]");
        }
        if (UnityEngine.Object.FindObjectOfType<OrderPages>() == null)
        {
            // A developer tool's scene has no pages: every active text is shown.
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
                if (!string.IsNullOrEmpty(text.text)) sb.AppendLine("  " + text.gameObject.name + ": " + text.text);
            foreach (InputField input in UnityEngine.Object.FindObjectsOfType<InputField>())
                sb.AppendLine("  " + input.gameObject.name + " [" + input.text + "]");
            if (GUI.LastLabel != null) sb.AppendLine("  GUI.Label: " + GUI.LastLabel);
        }
        WarningMessage warning = UnityEngine.Object.FindObjectOfType<WarningMessage>();
        if (warning != null && warning.objWarning.activeSelf) sb.AppendLine("warning: " + warning.txtMessage.text);
        return sb.ToString().TrimEnd();
    }

    /// <summary>A key pressed (down and up within a frame), held down, or released.</summary>
    static void Key(KeyCode _key, string _how)
    {
        if (_how == "press") Input.PressKey(_key);
        else Input.SetKey(_key, _how == "down");
    }

    /// <summary>A finger's touch (the n-th, from 0) in the next frame; the other fingers down stay where they are.</summary>
    static void Finger(int _finger, TouchPhase _phase, Vector2 _position)
    {
        Touch[] touches = Input.touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
            .Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToArray();
        if (touches.Length <= _finger) Array.Resize(ref touches, _finger + 1);
        touches[_finger] = new Touch { phase = _phase, position = _position };
        Input.SetTouches(touches);
    }

    /// <summary>Calls a public method on the active component of that type, as a wired button would;
    /// "name:Type" picks the one on the object of that name, "Type#n" the n-th (from 0) in scene order,
    /// "name:Type#n" the n-th of those on objects of that name.</summary>
    public string Call(string _component, string _method, params string[] _args)
    {
        string name = _component.Contains(':') ? _component.Split(':')[0] : null;
        int nth = _component.Contains('#') ? int.Parse(_component.Split('#')[1]) : -1;
        _component = _component.Split(':').Last().Split('#')[0];
        Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.Name == _component && typeof(Component).IsAssignableFrom(t));
        if (type == null) return "no component type " + _component;
        Component[] found = UnityEngine.Object.FindObjectsOfType(type).Cast<Component>().Where(c => name == null || c.gameObject.name == name).ToArray();
        Component target = nth >= 0 ? found.ElementAtOrDefault(nth) : found.LastOrDefault();
        if (target == null) return "no active " + _component;
        MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == _method && m.GetParameters().Count(p => !p.IsOptional) <= _args.Length && m.GetParameters().Length >= _args.Length);
        if (method == null) return "no method " + _component + "." + _method + " taking " + _args.Length + " arguments";
        ParameterInfo[] pars = method.GetParameters();
        object[] values = pars.Select((p, i) => i < _args.Length ? Convert(_args[i], p.ParameterType) : p.DefaultValue).ToArray();
        object result = method.Invoke(target, values);
        return result == null ? "" : result.ToString();
    }

    static object Convert(string _value, Type _type)
    {
        if (_type.IsEnum) return Enum.Parse(_type, _value);
        if (_type == typeof(bool)) return bool.Parse(_value);
        if (_type == typeof(string)) return _value == "\"\"" ? "" : _value;
        return System.Convert.ChangeType(_value, _type, CultureInfo.InvariantCulture);
    }

    public void Dispose()
    {
        contentServer?.Dispose();
    }
}
