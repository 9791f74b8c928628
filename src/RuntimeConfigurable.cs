/*
 * Lets subclasses fill members marked with ConfiguredAtRuntime from a JSON file. At Start, Load
 * reads Configs/configurationFile one level above Application.dataPath and assigns each stored
 * entry to the member of the same name. If the file does not exist, Save writes the current
 * non-null marked values instead and Load returns false, so the first run creates a default file.
 * The dictionary is dropped after Start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;

public class RuntimeConfigurable : MonoBehaviour
{
    [SerializeField]
    private string configurationFile = string.Empty;
    /// <summary>
    /// Keyed by member name. Save adds entries to it, and Load replaces it with the parsed file.
    /// </summary>
    Dictionary<string, JsonWrapper> data = new Dictionary<string, JsonWrapper>();

    protected virtual void Start()
    {
        Load();
        // Only needed during loading, so it is released afterwards.
        data = null;
    }

    string path {
        get {
            // For a data folder such as Game_Data and a configurationFile of car.json, this gives
            // Game_Data/../Configs/car.json.
            return Application.dataPath + "/../Configs/" + configurationFile;
        }
    }

    void SaveFile(string json)
    {
        // Creates the Configs folder if needed, so the first save works on a fresh install.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, json);
    }

    void Save()
    {
        // Private members declared in a base class are not returned here. Marked members must be
        // declared on the concrete type, or be non-private.
        foreach(MemberInfo m in GetType().GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            if (!m.IsDefined(typeof(ConfiguredAtRuntimeAttribute), true))
                continue;

            object value = null;
            if (m is FieldInfo)
            {
                value = (m as FieldInfo).GetValue(this);
            } else if (m is PropertyInfo)
            {
                value = (m as PropertyInfo).GetValue(this, null);
            }

            // Null members are left out, so they are absent from the file and keep their defaults
            // on later loads.
            if (value == null)
                continue;

            data.Add(m.Name, new JsonWrapper(value));
        }

        SaveFile(JsonConvert.SerializeObject(data, Json.settings));
    }

    string LoadFile()
    {
        if(!File.Exists(path))
        {
            Save();
            // Null tells Load that there is nothing to apply, so on the first run the members keep
            // their current values.
            return null;
        }

        return File.ReadAllText(path);
    }


    bool Load()
    {
        string fileContents = LoadFile();
        if (fileContents == null)
            return false;

        data = JsonConvert.DeserializeObject<Dictionary<string, JsonWrapper>>(fileContents, Json.settings);
        foreach (MemberInfo m in GetType().GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            if (!m.IsDefined(typeof(ConfiguredAtRuntimeAttribute), true))
                continue;

            // Members missing from the file keep their values, and keys with no matching member
            // are ignored.
            if (!data.ContainsKey(m.Name))
                continue;

            // SetValue below needs value.value to be assignable to the member's type.
            JsonWrapper value = data[m.Name];
            if(m is FieldInfo)
            {
                (m as FieldInfo).SetValue(this, value.value);
            } else if(m is PropertyInfo)
            {
                (m as PropertyInfo).SetValue(this, value.value, null);
            }
        }
        return true;
    }
}

public class ConfiguredAtRuntimeAttribute : System.Attribute
{
}
