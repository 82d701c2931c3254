using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Extension methods the game uses on engine objects, strings and server tables.
/// </summary>
public static class SpaceExtensions
{
    /// <summary>
    /// Shows the object; it is left alone when it is already active.
    /// </summary>
    public static void ActivateSelf(this GameObject obj)
    {
        if (!obj.activeSelf)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the object; it is left alone when it is already inactive.
    /// </summary>
    public static void DeactivateSelf(this GameObject obj)
    {
        if (obj.activeSelf)
        {
            obj.SetActive(false);
        }
    }

    public static void ActivateSelf(this Component component)
    {
        component.gameObject.ActivateSelf();
    }

    public static void DeactivateSelf(this Component component)
    {
        component.gameObject.DeactivateSelf();
    }

    /// <summary>
    /// The first object of that name below the given one, searched depth first through active and
    /// inactive children; null when there is none.
    /// </summary>
    public static GameObject GetChildrenWithName(this GameObject obj, string name)
    {
        foreach (Transform child in obj.transform)
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = child.gameObject.GetChildrenWithName(name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Makes the action the button's only listener added from code.
    /// </summary>
    public static void SetSingleListener(this Button button, UnityAction action)
    {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(action);
    }

    public static void SetSingleListener(this Toggle toggle, UnityAction<bool> action)
    {
        toggle.onValueChanged.RemoveAllListeners();
        toggle.onValueChanged.AddListener(action);
    }

    /// <summary>
    /// Wraps the text in a rich-text colour tag for the log, e.g. "ok".Color("green").
    /// </summary>
    public static string Color(this string text, string color)
    {
        return string.Format("<color={0}>{1}</color>", color, text);
    }

    /// <summary>
    /// The value under the key converted to T, or the default when the key is missing or the value
    /// does not convert.
    /// </summary>
    public static T GetValue<T>(this Hashtable table, object key, T defaultValue)
    {
        object value = table[key];
        if (value is T)
        {
            return (T)value;
        }
        try
        {
            return value is IConvertible ? (T)Convert.ChangeType(value, typeof(T)) : defaultValue;
        }
        catch (Exception)
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// An enum value given by name or by number; the first value when the key is missing.
    /// </summary>
    public static T GetEnum<T>(this Hashtable table, object key) where T : struct
    {
        object value = table[key];
        if (value is string)
        {
            return (T)Enum.Parse(typeof(T), (string)value, true);
        }
        return value == null ? default(T) : (T)Enum.ToObject(typeof(T), value);
    }

    /// <summary>
    /// Adds every entry; a key already present throws ArgumentException.
    /// </summary>
    public static void AddRange<K, V>(this Dictionary<K, V> target, Dictionary<K, V> source)
    {
        foreach (var pair in source)
        {
            target.Add(pair.Key, pair.Value);
        }
    }

    public static byte toByte(this Enum value)
    {
        return Convert.ToByte(value);
    }

    /// <summary>
    /// The parameters of a reply as a table.
    /// </summary>
    public static Hashtable toHash(this Dictionary<byte, object> parameters)
    {
        var table = new Hashtable();
        foreach (var pair in parameters)
        {
            table.Add(pair.Key, pair.Value);
        }
        return table;
    }

    /// <summary>
    /// One "key: value" line per entry; nested tables are indented below their key.
    /// </summary>
    public static StringBuilder ToStringBuilder(this Hashtable table)
    {
        var builder = new StringBuilder();
        Append(builder, table, 0);
        return builder;
    }

    public static string ToHashString(this Hashtable table)
    {
        return table.ToStringBuilder().ToString();
    }

    private static void Append(StringBuilder builder, IDictionary table, int depth)
    {
        foreach (DictionaryEntry entry in table)
        {
            builder.Append(' ', depth * 2).Append(entry.Key).Append(": ");
            var nested = entry.Value as IDictionary;
            if (nested != null)
            {
                builder.AppendLine();
                Append(builder, nested, depth + 1);
            }
            else
            {
                builder.Append(entry.Value).AppendLine();
            }
        }
    }
}
