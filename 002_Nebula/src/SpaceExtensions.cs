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
    /// Switches the toggle on or off; its listeners hear the change.
    /// </summary>
    public static void SetOn(this Toggle toggle, bool isOn)
    {
        toggle.isOn = isOn;
    }

    /// <summary>
    /// Presses the button as a click would: its listeners run when it is shown and interactable.
    /// </summary>
    public static void SubmitMe(this Button button)
    {
        if (button.gameObject.activeInHierarchy && button.interactable)
        {
            button.onClick.Invoke();
        }
    }

    /// <summary>
    /// The first object below this one (at any depth) with the name; null when there is none.
    /// </summary>
    public static GameObject GetChildrenWithName(this GameObject obj, string name)
    {
        foreach (Transform child in obj.transform)
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
            var found = child.gameObject.GetChildrenWithName(name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Shows the object; it is left alone when it is already active. Returns whether it was
    /// active before, so that SetActive(!obj.ActivateSelf()) toggles it.
    /// </summary>
    public static bool ActivateSelf(this GameObject obj)
    {
        bool wasActive = obj.activeSelf;
        if (!wasActive)
        {
            obj.SetActive(true);
        }
        return wasActive;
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

    /// <summary>
    /// Shows the component's object (a button, a text...) and returns the component, e.g.
    /// versionText.ActivateSelf().text = "v1".
    /// </summary>
    public static T ActivateSelf<T>(this T component) where T : Component
    {
        component.gameObject.ActivateSelf();
        return component;
    }

    /// <summary>
    /// Hides the component's object and returns the component.
    /// </summary>
    public static T DeactivateSelf<T>(this T component) where T : Component
    {
        component.gameObject.DeactivateSelf();
        return component;
    }

    /// <summary>
    /// Whether a span since the last ad is counted in minutes (a minute or more) rather than seconds.
    /// </summary>
    public static bool isMin(this TimeSpan span)
    {
        return span.TotalMinutes >= 1;
    }

    /// <summary>
    /// The localized string of the key; the key itself while no resource hub exists.
    /// </summary>
    public static string ResourceString(this MonoBehaviour behaviour, string key)
    {
        return NRes.Get != null ? NRes.Get.strings.Get(key) : key;
    }

    /// <summary>
    /// The localized string of this key, as the behaviour would look it up.
    /// </summary>
    public static string ResourceString(this string key, MonoBehaviour behaviour)
    {
        return behaviour.ResourceString(key);
    }

    /// <summary>
    /// Makes the action the button's only click listener.
    /// </summary>
    public static void SetSingleListener(this Button button, UnityAction action)
    {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(action);
    }

    /// <summary>
    /// Makes the action the toggle's only value listener.
    /// </summary>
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
    /// Wraps the text in a rich-text colour tag of the colour, e.g. "name".Color(Color.green).
    /// </summary>
    public static string Color(this string text, Color color)
    {
        return string.Format("<color=#{0:X2}{1:X2}{2:X2}{3:X2}>{4}</color>", ToByte(color.r), ToByte(color.g), ToByte(color.b), ToByte(color.a), text);
    }

    private static int ToByte(float channel)
    {
        return Mathf.Clamp(Mathf.RoundToInt(channel * 255f), 0, 255);
    }

    /// <summary>
    /// string.Format with the text as the format, e.g. "{0} items".f(count).
    /// </summary>
    public static string f(this string format, params object[] args)
    {
        return string.Format(format, args);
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
    /// The table under the key; null when the key is missing or holds no table.
    /// </summary>
    public static Hashtable GetValueHash(this Hashtable table, object key)
    {
        return table[key] as Hashtable;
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

    /// <summary>
    /// The rectangle moved by (x, y), e.g. a label placed below a map point.
    /// </summary>
    public static Rect addPos(this Rect rect, float x, float y)
    {
        return new Rect(rect.x + x, rect.y + y, rect.width, rect.height);
    }

    /// <summary>
    /// The rectangle moved by (x, y), e.g. the next line of a multi-line label.
    /// </summary>
    public static Rect addOffset(this Rect rect, float x, float y)
    {
        return rect.addPos(x, y);
    }

    /// <summary>
    /// The value under a parameter code (any byte enum, e.g. ParameterCode.Race): the tables of the
    /// servers are keyed by the code's byte.
    /// </summary>
    public static T GetValue<T>(this Hashtable table, Enum key, T defaultValue)
    {
        return table.GetValue<T>(Convert.ToByte(key), defaultValue);
    }

    /// <summary>The value under the key as T; the default when missing (e.g. info.Value&lt;float&gt;(204)).</summary>
    public static T Value<T>(this Hashtable table, object key, T defaultValue = default(T))
    {
        return table.GetValue<T>(key, defaultValue);
    }

    /// <summary>string.Format with the text as the format, e.g. "item {0}".Format(id).</summary>
    public static string Format(this string format, params object[] args)
    {
        return string.Format(format, args);
    }

    /// <summary>Wraps the text in a rich-text bold tag for the log.</summary>
    public static string Bold(this string text)
    {
        return "<b>" + text + "</b>";
    }

    /// <summary>The number a hex string spells, e.g. "000003E8" is 1000.</summary>
    public static int FromHex(this string hex)
    {
        return int.Parse(hex, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static void SetAlpha(ref this Color color, float alpha)
    {
        color.a = alpha;
    }

    /// <summary>The item type of a server's item type byte.</summary>
    public static Common.ItemType toItemType(this byte type)
    {
        return (Common.ItemType)type;
    }

    /// <summary>The position rounded to whole units, e.g. "(10, -3, 250)".</summary>
    public static string ToIntString(this Vector3 position)
    {
        return string.Format("({0}, {1}, {2})", Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), Mathf.RoundToInt(position.z));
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
