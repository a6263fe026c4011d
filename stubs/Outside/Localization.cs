// Stand-in for the LocalizationService asset and its MonoSingleton<T> base: the language is kept in
// PlayerPrefs under "localization" (English when empty or unknown), and texts are read from the
// resource Localization/<language>, one key=text line per entry.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}

public sealed class LocalizationService : MonoSingleton<LocalizationService>
{
    /// <summary>The folder that holds the Localization resources; the host points it at the game's data.</summary>
    internal static string ResourceRoot = "";
    Dictionary<string, string> texts;
    string textsLanguage;

    /// <summary>The languages the asset holds texts for; any other, or none, is English.</summary>
    static readonly string[] Languages = { "English", "Russian", "German", "Chinese", "French" };

    public string Localization
    {
        get
        {
            string language = PlayerPrefs.GetString("localization", "English");
            return System.Array.IndexOf(Languages, language) >= 0 ? language : "English";
        }
        set { PlayerPrefs.SetString("localization", value); }
    }

    public string GetTextByKey(string key)
    {
        if (textsLanguage != Localization)
        {
            textsLanguage = Localization;
            texts = new Dictionary<string, string>();
            string path = Path.Combine(ResourceRoot, "Localization", textsLanguage + ".txt");
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                    {
                        texts[line.Substring(0, split)] = line.Substring(split + 1);
                    }
                }
            }
        }
        return texts.TryGetValue(key, out string text) ? text : key;
    }
}
