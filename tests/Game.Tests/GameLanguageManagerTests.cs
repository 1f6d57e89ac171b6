/*
 * Checks that GameLanguageManager applies the language saved in PlayerPrefs when it starts, steps
 * and sets languages, and saves each choice so a new start restores it. StartManager adds the
 * component and steps one 0.02 s frame so its start code runs.
 */
using UnityEngine;
using Xunit;

public class GameLanguageManagerTests
{
    static GameLanguageManager StartManager()
    {
        var manager = new GameObject("Language").AddComponent<GameLanguageManager>();
        Engine.Step(0.02f);
        return manager;
    }

    [Fact]
    public void AppliesTheSavedLanguageAtStartAndSavesEachSwitch()
    {
        UiScene.FreshPrefs();
        Localization.Instance.Language = Language.ENU;

        var manager = StartManager();
        // With fresh prefs, the start applies CHS even though ENU was set just before.
        Assert.Equal(Language.CHS, Localization.Instance.Language);
        Assert.Equal("简体中文", manager.currentName);

        manager.NextLanguage(manager.currentType);
        Assert.Equal(Language.ENU, Localization.Instance.Language);
        Assert.Equal("English", manager.currentName);
        manager.LastLanguage(manager.currentType);
        Assert.Equal(Language.CHS, Localization.Instance.Language);
        // After ENU is set, the JPN call leaves ENU in place, as the next assert shows.
        manager.SetLanguage(Language.ENU);
        manager.SetLanguage(Language.JPN);
        Assert.Equal(Language.ENU, Localization.Instance.Language);

        // A new start reads the choice back from the saved PlayerPrefs file.
        Engine.Reset();
        // CHS is set before the restart, so an ENU result can only come from the saved prefs.
        Localization.Instance.Language = Language.CHS;
        Assert.Equal("English", StartManager().currentName);
        Assert.Equal(Language.ENU, Localization.Instance.Language);
    }
}
