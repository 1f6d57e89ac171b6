/*
 * Keeps the Localization singleton's language and its display name in step with a choice saved in
 * PlayerPrefs. Start reads the saved value, defaulting to CHS, and applies it without writing it
 * back. SetLanguage, called directly or through NextLanguage and LastLanguage, applies CHS or ENU,
 * saves the choice and refreshes currentName. The public setters apply no language other than CHS
 * and ENU.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameLanguageManager : MonoBehaviour
{
    private static readonly string LanguageKey = "Language";
    public string currentName = null;
    public global::Language currentType;

    Dictionary<string, List<Language>> languageUnitDictionary;
    static GameLanguageManager instance;

    public static GameLanguageManager Instance
    {
        // Finds the scene's component on first access. The result stays null if there is none, and
        // the search repeats on each access until one is found.
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameLanguageManager>();
            }
            return instance;
        }
    }

    public class Language
    {
        public string languageName;
        public global::Language languageType;
    }

    void Awake()
    {
        // The dictionary ends up with a single key, the string at localization index 0, mapped to
        // an empty list. The ContainsKey check keeps Add from throwing on a duplicate key.
        this.languageUnitDictionary = new Dictionary<string, List<Language>>();
        Language languageUnit = new Language
        {
            languageName = Localization.Instance.Get(0),
            languageType = global::Language.CHS
        };
        if (!this.languageUnitDictionary.ContainsKey(languageUnit.languageName))
        {
            this.languageUnitDictionary.Add(languageUnit.languageName, new List<Language>());
        }
    }

    // Use this for initialization
    void Start()
    {
        // Applies the saved or default language without saving it again, then records it as
        // currentType, which the Next and Last toggles start from.
        var type = this.GetLanguagePrefs();
        this.SetLocalizationIgnoreSave(type);
        this.currentType = type;
    }


    void SetLocalizationIgnoreSave(global::Language type)
    {
        Localization.Instance.Language = type;
        this.ConvertLanguageEnum(type);
    }

    /// <summary>
    /// Maps a language to currentName. Any value other than CHS gets the ENU display name.
    /// </summary>
    void ConvertLanguageEnum(global::Language type)
    {
        switch (type)
        {
            case global::Language.CHS:
                currentName = Localization.Instance.Get("Language_Name_CHS");
                break;
            case global::Language.ENU:
                currentName = Localization.Instance.Get("Language_Name_ENU");
                break;
            default:
                currentName = Localization.Instance.Get("Language_Name_ENU");
                break;
        }
    }

    /// <summary>
    /// Returns CHS when nothing has been saved. A stored integer is cast back to the enum as is, so
    /// it round-trips with the value SetLocalization writes.
    /// </summary>
    global::Language GetLanguagePrefs()
    {
        if (PlayerPrefs.HasKey(LanguageKey))
        {
            return (global::Language)PlayerPrefs.GetInt(LanguageKey);
        }
        else
        {
            return global::Language.CHS;
        }
    }
    
    /// <summary>
    /// Stores the enum's underlying value, which GetLanguagePrefs casts back. Other languages are
    /// neither applied nor saved.
    /// </summary>
    public void SetLocalization(global::Language type)
    {
        switch (type)
        {
            case global::Language.CHS:
                {
                    Localization.Instance.Language = global::Language.CHS;
                    PlayerPrefs.SetInt(LanguageKey, (int)global::Language.CHS);
                    PlayerPrefs.Save();
                    break;
                }
            case global::Language.ENU:
                {
                    Localization.Instance.Language = global::Language.ENU;
                    PlayerPrefs.SetInt(LanguageKey, (int)global::Language.ENU);
                    PlayerPrefs.Save();
                    break;
                }
        }
    }

    /// <summary>
    /// Switches and saves through SetLocalization, then reads the display name. Values other than
    /// CHS and ENU leave both the language and currentName untouched.
    /// </summary>
    public void SetLanguage(global::Language type)
    {
        switch (type)
        {
            case global::Language.CHS:
                {
                    this.SetLocalization(type);
                    currentName = Localization.Instance.Get("Language_Name_CHS");
                    break;
                }
            case global::Language.ENU:
                {
                    this.SetLocalization(type);
                    currentName = Localization.Instance.Get("Language_Name_ENU");
                    break;
                }
            
        }
    }

    /// <summary>
    /// Toggles between CHS and ENU, so NextLanguage and LastLanguage give the same result. Any
    /// other input is stored as currentType unchanged, and SetLanguage then does nothing.
    /// </summary>
    public void NextLanguage(global::Language type)
    {
        switch (type)
        {
            case global::Language.CHS:
                {
                    type = global::Language.ENU;
                    break;
                }
            case global::Language.ENU:
                {
                    type = global::Language.CHS;
                    break;
                }
        }
        currentType = type;
        this.SetLanguage(currentType);
    }

    public void LastLanguage(global::Language type)
    {
        switch (type)
        {
            case global::Language.CHS:
                {
                    type = global::Language.ENU;
                    break;
                }
            case global::Language.ENU:
                {
                    type = global::Language.CHS;
                    break;
                }
        }
        currentType = type;
        this.SetLanguage(currentType);
    }

    /// <summary>
    /// Returns the languageType of the last entry across all the dictionary's lists, or the
    /// argument unchanged when every list is empty. currentType is used only if Awake has not yet
    /// built the dictionary.
    /// </summary>
    public global::Language GetCurrenttype(global::Language type)
    {
        if (languageUnitDictionary != null)
        {
            foreach (KeyValuePair<string, List<Language>> pair in languageUnitDictionary)
            {
                foreach (Language item in pair.Value)
                {
                    type = item.languageType;
                }
            }
        }
        else
        {
            type = currentType;
        }
        return type;
    }

}
