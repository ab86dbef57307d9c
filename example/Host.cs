// The host's part: starts the game and runs the console commands that stand for the player's input.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Host
{
    /// <summary>
    /// Resets the engine, saved prefs and input, registers the scenes and seeds Random before
    /// loading scene 0, so the same seed replays the same run.
    /// </summary>
    public static void Start (int seed = 1)
    {
        Engine.Reset ();
        PlayerPrefs.DeleteAll ();
        Input.Reset ();
        Scenes.Register ();
        UnityEngine.Random.InitState (seed);
        Engine.LoadScene (0);
    }

    public static string Run (string line)
    {
        // Splits on spaces and drops empty words, so extra spaces do no harm; blank lines and
        // lines starting with # return nothing.
        string[] words = line.Trim ().Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith ("#"))
        {
            return "";
        }
        // Any failure inside, such as a missing word, a bad number or an unknown object, comes
        // back as a wrong line message instead of ending the input loop.
        try
        {
            switch (words[0])
            {
                case "step":
                    Engine.Step (int.Parse (words[1]));
                    return "";
                case "axis":
                    CrossPlatformInputManager.SetAxis (words[1], Number (words[2]));
                    return "";
                case "mouse":
                    Input.SetMouse (new Vector3 (Number (words[1]), Number (words[2]), 0f));
                    // A fourth word sets mouse button 0: down presses it and any other word
                    // releases it.
                    if (words.Length > 3)
                    {
                        Input.SetMouseButton (0, words[3] == "down");
                    }
                    return "";
                case "send":
                    // Unity's UI sends no click to a disabled or not interactable button.
                    GameObject target = Find (words[1]);
                    Button button = target.GetComponent<Button> ();
                    // Objects without a Button pass this check and get the message.
                    if (button != null && !(button.enabled && button.interactable))
                    {
                        return words[1] + " can't be pressed: its button is disabled or not interactable";
                    }
                    target.SendMessage (words[2], words.Length > 3 ? words[3] : null);
                    return "";
                case "slider":
                    Find (words[1]).GetComponent<Slider> ().value = Number (words[2]);
                    return "";
                case "show":
                    // The remaining words are joined back, so names with spaces such as Main
                    // Camera can be shown.
                    return Show (Find (string.Join (" ", words, 1, words.Length - 1)));
            }
            return "unknown command: " + words[0] + " (step, axis, mouse, send, slider, show)";
        }
        catch (Exception e)
        {
            return "wrong line: " + line + " (" + e.Message + ")";
        }
    }

    static float Number (string word)
    {
        // Invariant culture makes 0.5 parse the same under any system locale.
        return float.Parse (word, CultureInfo.InvariantCulture);
    }

    static GameObject Find (string name)
    {
        // GameObject.Find finds only active objects, hence the message.
        GameObject go = GameObject.Find (name);
        if (go == null)
        {
            throw new ArgumentException ("no active object named " + name);
        }
        return go;
    }

    /// <summary>
    /// Types whose value prints as one readable string in Show.
    /// </summary>
    static bool Simple (Type type)
    {
        return type.IsPrimitive || type.IsEnum || type == typeof (string) || type == typeof (Vector2) || type == typeof (Vector3) || type == typeof (Color);
    }

    static string Show (GameObject go)
    {
        StringBuilder text = new StringBuilder (go.name + ": active " + go.activeSelf + ", position " + go.transform.position + ", rotation " + go.transform.eulerAngles);
        // Lists only the object's own components: children's ones are skipped, and Transform too,
        // since position and rotation are already in the header.
        foreach (Component component in go.GetComponentsInChildren<Component> (true))
        {
            if (component.gameObject != go || component is Transform)
            {
                continue;
            }
            text.Append ("\n  " + component.GetType ().Name + ":");
            // Walks from the concrete type up to, but not into, MonoBehaviour, Behaviour or
            // Component, printing each level's own public fields and readable non-indexed
            // properties of simple types; for AttackAbility that gives damage first, then
            // ActiveAbility's members, then Ability's level, inMenu and playerAbility.
            for (Type type = component.GetType (); type != typeof (MonoBehaviour) && type != typeof (Behaviour) && type != typeof (Component); type = type.BaseType)
            {
                foreach (MemberInfo member in type.GetMembers (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    FieldInfo field = member as FieldInfo;
                    PropertyInfo property = member as PropertyInfo;
                    if (field != null && Simple (field.FieldType))
                    {
                        text.Append (" " + field.Name + "=" + field.GetValue (component));
                    }
                    else if (property != null && property.CanRead && property.GetIndexParameters ().Length == 0 && Simple (property.PropertyType))
                    {
                        text.Append (" " + property.Name + "=" + property.GetValue (component));
                    }
                }
            }
        }
        return text.ToString ();
    }
}
