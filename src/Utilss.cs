using System;
using SimpleJson;
using UnityEngine;

/// <summary>Small helpers: null-safe SetActive, lenient number parsing and typed JSON reads with defaults.</summary>
public static class Utilss
{
    /// <summary>The number in s, or 0 when s is not one.</summary>
    public static int TryParseInt(string s)
    {
        int value;
        return int.TryParse(s, out value) ? value : 0;
    }

    public static void SetActive(GameObject go, bool active)
    {
        if (go != null)
        {
            go.SetActive(active);
        }
    }

    public static void SetActive(Component component, bool active)
    {
        if (component != null)
        {
            SetActive(component.gameObject, active);
        }
    }

    public static int GetInt(JsonObject json, string key, int def)
    {
        return Read(json, key, def, Convert.ToInt32);
    }

    public static float GetFloat(JsonObject json, string key, float def)
    {
        return Read(json, key, def, Convert.ToSingle);
    }

    public static bool GetBool(JsonObject json, string key, bool def)
    {
        return Read(json, key, def, value =>
        {
            if (value is bool)
            {
                return (bool)value;
            }
            bool parsed;
            return bool.TryParse(value.ToString(), out parsed) ? parsed : def;
        });
    }

    public static string GetString(JsonObject json, string key, string def)
    {
        return Read(json, key, def, value => value.ToString());
    }

    // The non-null value under key made into a T, or def when there is none or it doesn't convert.
    private static T Read<T>(JsonObject json, string key, T def, Func<object, T> convert)
    {
        object value;
        if (json == null || !json.TryGetValue(key, out value) || value == null)
        {
            return def;
        }
        try
        {
            return convert(value);
        }
        catch (Exception)
        {
            return def;
        }
    }

    /// <summary>The array under key, or an empty one.</summary>
    public static JsonArray GetArray(JsonObject json, string key)
    {
        object value;
        if (json != null && json.TryGetValue(key, out value) && value is JsonArray)
        {
            return (JsonArray)value;
        }
        return new JsonArray();
    }
}
