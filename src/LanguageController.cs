/*
 * Steps through an inspector-ordered array of languages. Awake records each language's array
 * index, and GetNextLanguage offsets from the Localization singleton's current language, wrapping
 * past either end.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageController : MonoBehaviour
{
    public Language[] languages;

    Dictionary<Language, int> indexDictionary;

    static LanguageController instance;
    public static LanguageController Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(LanguageController)) as LanguageController;
                if (!instance)
                {
                    Debug.Log("Can not find LanguageController instance");
                }
            }
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        this.indexDictionary = new Dictionary<Language, int>();
        for (int i = 0; i < languages.Length; i++)
        {
            // Add throws if the array lists the same language twice.
            this.indexDictionary.Add(languages[i], i);
        }
        var localization = Localization.Instance;
    }

    void OnDisable()
    {
        instance = null;
    }

    public Language GetNextLanguage(int indexOffset)
    {
        int languageIndex = 0;
        // If the current language is not in the array, the index stays 0, so stepping starts from
        // the first entry.
        this.indexDictionary.TryGetValue(Localization.Instance.Language, out languageIndex);
        int index = languageIndex + indexOffset;
        // With three languages, index 0 and offset -1 give -1 + 3 = 2, and index 2 with offset +1
        // gives 3 % 3 = 0. The wrap assumes offsets no lower than -Length.
        if (index < 0)
        {
            index += languages.Length;
        }
        index %= languages.Length;
        return languages[index];
    }
}
