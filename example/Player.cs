// Typed lines turned into what the player's input would deliver: the menu's choice of mode and
// level, clicks on buttons, typing, dropdown picks, waiting, and a look at the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BrireLio.GameDevKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public const string Help = "lines: play <mode> [level] | click <object> <handler> [argument] | type <object> <text> | pick <object> <value> | wait <seconds> | show";

    /// <summary>
    /// Carries out one line and steps two frames; says so when the line is malformed or names
    /// nothing there.
    /// </summary>
    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        string error = Do(words, output);
        if (error != null)
        {
            output.WriteLine("skipped '" + line.Trim() + "': " + error);
        }
        // The frame that carries the line out, and the next, in which new scripts start.
        Engine.Step(0.02f);
        Engine.Step(0.02f);
        Label();
    }

    static string Do(string[] words, TextWriter output)
    {
        float number;
        switch (words[0])
        {
            case "play" when (words.Length == 2 || words.Length == 3) && words.Skip(1).All(w => int.TryParse(w, out _)):
                GameManager.Instance.GameMode = int.Parse(words[1]);
                GameManager.Instance.CurrentLevel = words.Length == 3 ? int.Parse(words[2]) : 1;
                SceneManager.LoadScene("Placement");
                return null;
            case "click" when words.Length == 3 || words.Length == 4:
                return Click(words[1], words[2], words.Length == 4 ? words[3] : null);
            case "type" when words.Length >= 2:
                InputField field = Find(words[1])?.GetComponent<InputField>();
                if (field == null)
                {
                    return "no input field " + words[1];
                }
                field.text = string.Join(" ", words.Skip(2));
                return null;
            case "pick" when words.Length == 3 && int.TryParse(words[2], out int value):
                Dropdown dropdown = Find(words[1])?.GetComponent<Dropdown>();
                if (dropdown == null)
                {
                    return "no dropdown " + words[1];
                }
                dropdown.value = value;
                return null;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number) && number >= 0:
                Engine.Wait(number);
                return null;
            case "show" when words.Length == 1:
                Show(output);
                return null;
        }
        return Help;
    }

    /// <summary>
    /// An object by its name, or by a path of names from it down to a child ("Sniper/LockedState/Buy").
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject found = Engine.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.name == names[0]);
        foreach (string name in names.Skip(1))
        {
            found = found?.transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        }
        return found;
    }

    /// <summary>
    /// As a button's OnClick: the handler is a public method of a script on the object or its
    /// parents, taking no argument or one int, bool or string.
    /// </summary>
    static string Click(string path, string handler, string argument)
    {
        GameObject target = Find(path);
        if (target == null)
        {
            return "nothing named " + path;
        }
        Button button = target.GetComponent<Button>();
        if (button != null && !button.interactable)
        {
            return path + " can't be clicked now";
        }
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            foreach (MonoBehaviour script in t.gameObject.GetComponents<MonoBehaviour>())
            {
                MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(m => m.Name == handler && m.GetParameters().Length == (argument == null ? 0 : 1));
                if (method == null && argument == null)
                {
                    method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                        .FirstOrDefault(m => m.Name == handler && m.GetParameters().Length == 1 && m.GetParameters()[0].IsOptional);
                }
                if (method != null)
                {
                    object[] arguments = method.GetParameters().Select(p => argument == null ? p.DefaultValue : Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                    method.Invoke(script, arguments);
                    return null;
                }
            }
        }
        return "no handler " + handler + " on " + path + " or its parents";
    }

    /// <summary>
    /// Names that a line can use: character buttons after their character, units after their team
    /// and grid cell.
    /// </summary>
    static void Label()
    {
        foreach (GameObject go in Engine.SceneObjects())
        {
            CharacterButton character = go.GetComponent<CharacterButton>();
            AIBehaviour unit = go.GetComponent<AIBehaviour>();
            if (character != null)
            {
                go.name = character.CharacterProperties.Name;
            }
            else if (unit != null)
            {
                go.name = unit.Team + "_" + unit.Row + "_" + unit.Column;
            }
        }
    }

    /// <summary>
    /// The active scene and what the screen holds: texts, fills, bars and units, then the buttons
    /// that can be clicked.
    /// </summary>
    public static void Show(TextWriter output)
    {
        output.WriteLine("scene " + Engine.ActiveScene);
        List<string> buttons = new List<string>();
        foreach (GameObject go in Engine.SceneObjects().Where(g => g.activeInHierarchy))
        {
            string text = go.GetComponent<Text>()?.text;
            Image image = go.GetComponent<Image>();
            Button button = go.GetComponent<Button>();
            EnergyBar bar = go.GetComponent<EnergyBar>();
            AIBehaviour unit = go.GetComponent<AIBehaviour>();
            if (!string.IsNullOrEmpty(text))
            {
                output.WriteLine("  " + go.name + ": " + text);
            }
            if (button != null && button.interactable)
            {
                buttons.Add(go.name);
            }
            if (image != null && image.enabled && (image.fillAmount < 1f || image.sprite != null))
            {
                output.WriteLine("  " + go.name + ": fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + (image.sprite != null ? " sprite " + image.sprite.name : ""));
            }
            if (bar != null)
            {
                output.WriteLine("  " + go.name + ": bar " + bar.ValueF.ToString("0.00", CultureInfo.InvariantCulture));
            }
            if (unit != null)
            {
                output.WriteLine("  unit " + go.name + " hp " + unit.HP + " at " + go.transform.position);
            }
        }
        output.WriteLine("  buttons: " + string.Join(" ", buttons));
    }
}
