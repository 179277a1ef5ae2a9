// The player's commands (DESIGN.md, "The host"): click, call, type, key, wait, show, prefs, quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>Runs one command line, writing to Console.Out; false when the loop should end (quit, or the game quit).</summary>
    public static bool Run(string line)
    {
        // Split with a count of 2 keeps everything after the first word as one string, so "type
        // CouponInput GOLD 1000" gives words {"type", "CouponInput GOLD 1000"}.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // A blank or all-space line does nothing and keeps the loop going.
        if (words.Length == 0)
            return true;
        // The remainder is trimmed because it can start with spaces when the command word is
        // followed by more than one.
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            // Command words are matched case-sensitively, so "Click" falls through to the
            // unknown-command message.
            switch (words[0])
            {
                case "click": Click(rest); break;
                case "call": Call(rest); break;
                case "type": TypeText(rest); break;
                case "key": Key(rest); break;
                // The seconds are parsed with the invariant culture, so "wait 1.5" always means
                // one and a half seconds. A missing or malformed number throws, and the catch
                // below prints it.
                case "wait": StandIn.RunSeconds(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "show": Show(); break;
                case "prefs": Prefs(); break;
                // Quit returns at once, without checking whether the game asked to quit.
                case "quit": return false;
                default: Console.WriteLine("Unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            // Call runs methods through reflection, which wraps the method's own exception.
            // Unwrapping it reports the real exception type and message.
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            // Newlines are flattened so that each error stays on one output line.
            Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message.Replace('\n', ' '));
        }
        // Returns false when a command led the game to request quitting, so the host loop ends
        // after that command.
        return !StandIn.QuitRequested;
    }

    /// <summary>
    /// GameObject.Find only sees active objects, so a hidden panel counts as missing. On a miss
    /// this prints the message and returns null, and each caller simply returns.
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
            Console.WriteLine("No active object named " + name);
        return go;
    }

    // A tap: runs the Button's onClick, or flips the Toggle.
    static void Click(string name)
    {
        GameObject go = Find(name);
        if (go == null)
            return;
        // The Button is looked up first. The cast to Selectable gives ?? a common type. An object
        // with both components is treated as a button.
        Selectable target = (Selectable)go.GetComponent<Button>() ?? go.GetComponent<Toggle>();
        if (target == null)
            Console.WriteLine(name + " has no Button or Toggle");
        else if (!target.IsInteractable())
            Console.WriteLine(name + " is not interactable");
        else if (target is Button button)
            button.onClick.Invoke();
        else
            ((Toggle)target).isOn = !((Toggle)target).isOn;
    }

    static void TypeText(string rest)
    {
        // Only the first space separates the object name from the text, so the text keeps its
        // inner spaces. With no text, the field is cleared.
        string[] parts = rest.Split(' ', 2);
        GameObject go = Find(parts[0]);
        if (go == null)
            return;
        InputField field = go.GetComponent<InputField>();
        if (field == null)
        {
            Console.WriteLine(parts[0] + " has no InputField");
            return;
        }
        field.text = parts.Length > 1 ? parts[1] : "";
        // onEndEdit is raised by hand with the new text. Listeners such as CouponUI.InputCoupon,
        // wired in the Title scene, react to it as if the player had finished typing.
        field.onEndEdit.Invoke(field.text);
    }

    static void Key(string name)
    {
        KeyCode key;
        // The key name is parsed ignoring case, so "key escape" and "key Escape" both give
        // KeyCode.Escape.
        if (!Enum.TryParse(name, true, out key))
        {
            Console.WriteLine("Unknown key: " + name);
            return;
        }
        StandIn.PressKey(key);
        // One frame runs after the press so that scripts polling input in Update can see the key.
        StandIn.RunFrames(1);
    }

    // A public method of the first active component of that type; overloads taking fewer strings are tried first.
    static void Call(string rest)
    {
        // Arguments are split on spaces, so a string argument cannot contain a space.
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The last dot splits type from method, so "TitleManager.ShowSetting" gives type
        // "TitleManager" and method "ShowSetting". A dot at index 0, or no dot at all, gives the
        // usage message.
        int dot = args.Length > 0 ? args[0].LastIndexOf('.') : -1;
        if (dot <= 0)
        {
            Console.WriteLine("Usage: call TYPE.METHOD [ARG...]");
            return;
        }
        string type = args[0].Substring(0, dot), method = args[0].Substring(dot + 1);
        string[] values = args.Skip(1).ToArray();
        // Takes the first component on an active object whose runtime type's short name equals the
        // text exactly. Neither namespace nor base class names match.
        Component target = StandIn.LiveObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == type);
        if (target == null)
        {
            Console.WriteLine("No active component " + type);
            return;
        }
        // Static methods are included, and they are invoked with a null target. For Foo(int) and
        // Foo(string), the argument "7" reaches Foo(int) first and converts there, so Foo(string)
        // is never tried.
        var methods = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .Where(m => m.Name == method).OrderBy(m => m.GetParameters().Count(p => p.ParameterType == typeof(string)));
        foreach (MethodInfo m in methods)
        {
            // A null result means this overload cannot take the values, so the next one is tried.
            // The first overload that converts is invoked, and an exception it throws goes up to
            // Run.
            object[] parsed = Convert(m.GetParameters(), values);
            if (parsed == null)
                continue;
            object result = m.Invoke(m.IsStatic ? null : target, parsed);
            // Only non-void results are printed, and a null result prints as "null".
            if (m.ReturnType != typeof(void))
                Console.WriteLine("= " + (result ?? "null"));
            return;
        }
        Console.WriteLine("No method " + type + "." + method + " taking " + string.Join(" ", values));
    }

    /// <summary>
    /// Returns one object per parameter, or null to reject the overload. It rejects extra values
    /// and missing values for parameters that aren't optional; omitted optional ones get their
    /// defaults. Enums parse by name ignoring case, and other types convert with ChangeType in the
    /// invariant culture, e.g. "1.5" to a float. A failed conversion rejects the overload.
    /// </summary>
    static object[] Convert(ParameterInfo[] parameters, string[] values)
    {
        if (values.Length > parameters.Length)
            return null;
        var result = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            Type t = parameters[i].ParameterType;
            if (i >= values.Length)
            {
                if (!parameters[i].IsOptional)
                    return null;
                result[i] = parameters[i].DefaultValue;
                continue;
            }
            try
            {
                result[i] = t.IsEnum ? Enum.Parse(t, values[i], true) : System.Convert.ChangeType(values[i], t, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return null;
            }
        }
        return result;
    }

    static void Show()
    {
        Console.WriteLine("Scene " + Application.loadedLevelName);
        // Each active object becomes one line, indented two spaces per ancestor. CouponInput,
        // under CouponPanel, SettingPopup and Canvas, gets six spaces.
        foreach (GameObject go in StandIn.LiveObjects())
        {
            if (!go.activeInHierarchy)
                continue;
            var line = new StringBuilder();
            for (Transform t = go.transform.parent; t != null; t = t.parent)
                line.Append("  ");
            line.Append(go.name);
            foreach (Component c in go.GetComponents<Component>())
            {
                // Only the types listed add a tag, and a component matches its first fitting case.
                // A button made by Scenes has an Image and a Button, so it shows e.g. "PlayButton
                // [btn_play] button".
                switch (c)
                {
                    // Newlines in label text are escaped so the object stays on one output line.
                    case Text text: line.Append(" \"" + text.text.Replace("\n", "\\n") + "\""); break;
                    case Image image: if (image.sprite != null) line.Append(" [" + image.sprite.name + "]"); break;
                    case Button button: line.Append(button.IsInteractable() ? " button" : " button (disabled)"); break;
                    case Toggle toggle: line.Append(toggle.isOn ? " toggle on" : " toggle off"); break;
                    case InputField input: line.Append(" input \"" + input.text + "\""); break;
                    case RawImage raw: line.Append(raw.texture != null ? " raw " + raw.texture.width + "x" + raw.texture.height : " raw (none)"); break;
                    case Animator animator: line.Append(" anim " + (animator.currentState ?? "-")); break;
                    case MeshFilter mesh: line.Append(" mesh " + (mesh.mesh != null ? mesh.mesh.name : "-")); break;
                }
            }
            Console.WriteLine(line);
        }
    }

    static void Prefs()
    {
        // Prints every stored preference as "key = value", in the order PlayerPrefsEntries yields
        // them.
        foreach (var e in StandIn.PlayerPrefsEntries())
            Console.WriteLine(e.Key + " = " + e.Value);
    }
}
