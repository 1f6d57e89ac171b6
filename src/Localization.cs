using System;
using System.Collections.Generic;
using System.Globalization;
using Gravity.ShootArrow;
using UnityEngine;

/// <summary>
/// Plain singleton, created on first use, holding the texts of the current language. Each language
/// has its own table in Resources/Data ("Language_CHS", "Language_ENU"): its text lists are found
/// by TranslationID number and by key; its Data list names the sprite of that language for each
/// localized sprite name. CHS is the language until one is set.
/// </summary>
public class Localization
{
    const string PathFormat = "Language_{0}";

    private global::Language language;
    private CultureInfo currentCulture;
    private Dictionary<int, string> idTexts;
    private Dictionary<string, string> keyTexts;
    private Dictionary<string, string> spritePaths;

    public event Action LanguageChanged;

    static class Nested
    {
        internal static readonly Localization instance = new Localization();
    }

    public static Localization Instance
    {
        get { return Nested.instance; }
    }

    private Localization()
    {
        Load(global::Language.CHS);
    }

    /// <summary>
    /// Setting another language loads its table and raises LanguageChanged; setting the same one
    /// does nothing.
    /// </summary>
    public global::Language Language
    {
        get { return language; }
        set
        {
            if (language == value)
            {
                return;
            }

            Load(value);
            if (LanguageChanged != null)
            {
                LanguageChanged();
            }
        }
    }

    /// <summary>
    /// The culture numbers and dates are formatted with in the current language.
    /// </summary>
    public CultureInfo CurrentCulture
    {
        get { return currentCulture; }
    }

    /// <summary>
    /// A missing text logs a warning and gives its number, so the gap shows on screen.
    /// </summary>
    public string Get(int id)
    {
        string text;
        if (!idTexts.TryGetValue(id, out text))
        {
            Debug.LogWarningFormat("No {0} text for id {1}", language, id);
            return id.ToString();
        }
        return text;
    }

    /// <summary>
    /// A missing text logs a warning and gives the key itself.
    /// </summary>
    public string Get(string key)
    {
        string text;
        if (!keyTexts.TryGetValue(key, out text))
        {
            Debug.LogWarningFormat("No {0} text for key {1}", language, key);
            return key;
        }
        return text;
    }

    /// <summary>
    /// The current language's sprite for a localized sprite name; null for a name the table does
    /// not list.
    /// </summary>
    public Sprite GetSprite(string name)
    {
        string path;
        if (!spritePaths.TryGetValue(name, out path))
        {
            return null;
        }
        return Resources.Load<Sprite>(path);
    }

    private void Load(global::Language type)
    {
        language = type;
        currentCulture = CultureInfo.GetCultureInfo(type == global::Language.CHS ? "zh-CN" : "en-US");
        idTexts = new Dictionary<int, string>();
        keyTexts = new Dictionary<string, string>();
        spritePaths = new Dictionary<string, string>();

        // A language with no table (DataManager logs the missing file) keeps empty tables.
        var container = DataManager.Instance.Load<LanguageContainer>(string.Format(PathFormat, type));
        if (container == null)
        {
            return;
        }

        foreach (var list in new[] { container.Menu, container.Game, container.Tutorial, container.Hint, container.Enum, container.Store })
        {
            if (list == null)
            {
                continue;
            }
            foreach (var translation in list)
            {
                idTexts[translation.ID] = translation.Text;
                keyTexts[translation.Key] = translation.Text;
            }
        }

        if (container.Data != null)
        {
            foreach (var translation in container.Data)
            {
                spritePaths[translation.Key] = translation.Text;
            }
        }
    }
}
