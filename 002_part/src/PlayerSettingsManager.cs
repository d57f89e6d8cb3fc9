using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The player's saved values: kept in memory by key, written by each Set and by Save to one text file
/// under Application.persistentDataPath (a "key=value" line each, both escaped), read back when the first
/// instance is made. A missing or unreadable key gives the caller's default.
/// </summary>
public class PlayerSettingsManager
{
    private const string FILE_NAME = "PlayerSettings.txt";

    private static PlayerSettingsManager mInstance = null;

    private Dictionary<string, string> mValues = new Dictionary<string, string>();

    public PlayerSettingsManager()
    {
        // The file is read on construction; Instance makes the one the game uses.
        Load();
    }

    public static PlayerSettingsManager Instance()
    {
        if (mInstance == null) mInstance = new PlayerSettingsManager();
        return mInstance;
    }

    public uint GetUInt(string key)
    {
        uint value;
        // No default parameter: a missing or unreadable value gives 0.
        return uint.TryParse(GetValue(key), out value) ? value : 0;
    }

    public void SetUInt(string key, uint value)
    {
        SetValue(key, value.ToString());
    }

    public int GetInt(string key, int defaultVal)
    {
        int value;
        return int.TryParse(GetValue(key), out value) ? value : defaultVal;
    }

    public void SetInt(string key, int value)
    {
        SetValue(key, value.ToString());
    }

    public bool GetBoolean(string key, bool defaultVal)
    {
        bool value;
        // bool.TryParse reads "True" and "False" in any case, as bool.ToString writes them.
        return bool.TryParse(GetValue(key), out value) ? value : defaultVal;
    }

    public void SetBoolean(string key, bool value)
    {
        SetValue(key, value.ToString());
    }

    public byte GetByte(string key, byte defaultVal)
    {
        byte value;
        return byte.TryParse(GetValue(key), out value) ? value : defaultVal;
    }

    public void SetByte(string key, byte value)
    {
        SetValue(key, value.ToString());
    }

    /// <summary>
    /// The saved dictionary, or defaultVal when none is saved. With merge, the saved entries are laid
    /// over a copy of defaultVal, so keys that were never saved keep their default.
    /// </summary>
    public Dictionary<string, string> GetDictionary(string key, Dictionary<string, string> defaultVal, bool merge)
    {
        string text = GetValue(key);
        // Only a key that was never set gives defaultVal. A saved empty dictionary gives an empty
        // one, or with merge a copy of defaultVal.
        if (text == null) return defaultVal;

        Dictionary<string, string> result = (merge && defaultVal != null)
            ? new Dictionary<string, string>(defaultVal) : new Dictionary<string, string>();
        ReadPairs(text.Split('&'), result);
        return result;
    }

    // Stored as "k=v&k=v" with escaped keys and values (a snapshot: later changes to value are not kept).
    public void SetDictionary(string key, Dictionary<string, string> value)
    {
        StringBuilder text = new StringBuilder();
        foreach (KeyValuePair<string, string> pair in value)
        {
            if (text.Length > 0) text.Append('&');
            // Escaping stops an '&' or '=' in a key or value from breaking the split. A null value
            // is stored as empty.
            text.Append(Uri.EscapeDataString(pair.Key)).Append('=').Append(Uri.EscapeDataString(pair.Value ?? string.Empty));
        }
        SetValue(key, text.ToString());
    }

    // Kept on disk at once, as the callers expect of a set value.
    private void SetValue(string key, string value)
    {
        mValues[key] = value;
        // Every Set rewrites the whole file.
        Save();
    }

    public void Save()
    {
        StringBuilder text = new StringBuilder();
        foreach (KeyValuePair<string, string> pair in mValues)
            text.Append(Uri.EscapeDataString(pair.Key)).Append('=').Append(Uri.EscapeDataString(pair.Value)).Append('\n');

        string path = GetFilePath();
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // Overwrites the whole file; an IO error throws to whoever called Set or Save.
        File.WriteAllText(path, text.ToString());
    }

    private string GetValue(string key)
    {
        string value;
        return mValues.TryGetValue(key, out value) ? value : null;
    }

    private void Load()
    {
        string path = GetFilePath();
        // With no file yet, every key is missing and gives its default.
        if (!File.Exists(path)) return;
        ReadPairs(File.ReadAllLines(path), mValues);
    }

    // Reads escaped "key=value" items into values; an item without '=' is passed over.
    private static void ReadPairs(string[] items, Dictionary<string, string> values)
    {
        foreach (string item in items)
        {
            // Splits at the first '='. Keys are escaped, so they hold no '=' of their own.
            int split = item.IndexOf('=');
            if (split < 0) continue;
            // A later duplicate key replaces an earlier one.
            values[Uri.UnescapeDataString(item.Substring(0, split))] = Uri.UnescapeDataString(item.Substring(split + 1));
        }
    }

    // Read each time: the folder may change between runs.
    private static string GetFilePath()
    {
        return Path.Combine(Application.persistentDataPath, FILE_NAME);
    }
}
