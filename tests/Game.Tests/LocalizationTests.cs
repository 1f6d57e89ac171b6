/*
 * Checks Localization's language switching, text lookup and fallbacks, and that CultureTextBinder
 * reformats its text when the language changes. The first test counts LanguageChanged events and
 * removes its listener in finally, because Localization.Instance is shared.
 */
using UnityEngine;
using UnityEngine.UI;
using Gravity.DataBinding;
using Xunit;

public class LocalizationTests
{
    [Fact]
    public void TextsFollowTheLanguageAndMissingTextsShowTheirIdOrKey()
    {
        var localization = Localization.Instance;
        localization.Language = Language.CHS;
        int changes = 0;
        System.Action counter = () => changes++;
        localization.LanguageChanged += counter;
        try
        {
            // Setting the language it already has raises no LanguageChanged.
            localization.Language = Language.CHS;
            Assert.Equal(0, changes);
            localization.Language = Language.ENU;
            Assert.Equal(1, changes);
            Assert.Equal("en-US", localization.CurrentCulture.Name);
            // The ENU payment text has two placeholders: {0} takes the icon name inside the quad
            // tag and {1} takes the amount.
            Assert.Equal("Price: <quad name=Icon_Gold size=40 />25", string.Format(localization.Get(TranslationID.Character_Payment_Diamond), "Icon_Gold", 25));
            Assert.Equal("Simplified Chinese", localization.Get("Language_Name_CHS"));

            // A TranslationID with no ENU text comes back as its id number. A missing string key
            // comes back as the key itself.
            Assert.Equal("29", localization.Get(TranslationID.ViewAdResult_NotReady));
            Assert.Equal("No_Such_Key", localization.Get("No_Such_Key"));
            Assert.Null(localization.GetSprite("NoSuchSprite"));

            // A language with no table has no texts.
            localization.Language = Language.JPN;
            // JPN has no table, so even Language_Name comes back as its id.
            Assert.Equal("0", localization.Get(TranslationID.Language_Name));
            localization.Language = Language.CHS;
            // Switching back to CHS restores the zh-CN culture and the CHS texts.
            Assert.Equal("zh-CN", localization.CurrentCulture.Name);
            Assert.Equal("商店还没有准备好，请稍后再试。", localization.Get(TranslationID.Store_NotReady));
        }
        finally
        {
            localization.LanguageChanged -= counter;
        }
    }

    /// <summary>
    /// Fixed source for the binder. Its Price, 1234.5, is shown with the currency format.
    /// </summary>
    public class PriceSource
    {
        public decimal Price { get { return 1234.5m; } }
    }

    [Fact]
    public void CultureTextBinderFormatsAgainInTheNewLanguage()
    {
        Engine.Reset();
        Localization.Instance.Language = Language.ENU;
        CultureTextBinder binder = null;
        var go = TestScene.Build("Price", o =>
        {
            o.AddComponent<DataContext>().Source = new PriceSource();
            binder = o.AddComponent<CultureTextBinder>();
            binder.textSourcePath = "Price";
            // {0:C} formats with the current culture: en-US gives $1,234.50 and zh-CN gives
            // ¥1,234.50.
            binder.textFormatString = "{0:C}";
        });
        Engine.Step(0.02f);
        var text = go.GetComponent<Text>();
        Assert.Equal("$1,234.50", text.text);

        // No frame is stepped after the switch, so the binder reformats on the language change
        // itself.
        Localization.Instance.Language = Language.CHS;
        Assert.Equal("¥1,234.50", text.text);
        // Destroy takes effect during the following step, so the object is gone before the test
        // ends.
        Object.Destroy(go);
        Engine.Step(0.02f);
    }
}
