using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Keeps objects in PlayerPrefs as JSON text, so classes that are not [Serializable] can be saved.
/// </summary>
public static class PlayerPrefSerialization
{
    public static void Save(string key, object value)
    {
        PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
    }

    /// <summary>
    /// Returns the default value (null for a class) when nothing was saved under the key.
    /// </summary>
    public static T Load<T>(string key)
    {
        string json = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(json))
        {
            return default(T);
        }
        return JsonConvert.DeserializeObject<T>(json);
    }
}
