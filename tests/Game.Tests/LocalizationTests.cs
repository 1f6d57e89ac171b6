using UnityEngine;
using Xunit;

public class LocalizationTests
{
    [Fact]
    public void TextsFollowTheLanguageAndGapsShowTheirIdOrKey()
    {
        var localization = Localization.Instance;
        localization.Language = Language.CHS;
        int changes = 0;
        System.Action counter = () => changes++;
        localization.LanguageChanged += counter;
        try
        {
            localization.Language = Language.CHS;
            Assert.Equal(0, changes);
            localization.Language = Language.ENU;
            Assert.Equal(1, changes);
            Assert.Equal("en-US", localization.CurrentCulture.Name);
            Assert.Equal("Price: <quad name=Icon_Gold size=40 />25", string.Format(localization.Get(TranslationID.Character_Payment_Diamond), "Icon_Gold", 25));
            Assert.Equal("Simplified Chinese", localization.Get("Language_Name_CHS"));

            Assert.Equal("29", localization.Get(TranslationID.ViewAdResult_NotReady));
            Assert.Equal("No_Such_Key", localization.Get("No_Such_Key"));
            Assert.Null(localization.GetSprite("NoSuchSprite"));

            // A language with no table has no texts.
            localization.Language = Language.JPN;
            Assert.Equal("0", localization.Get(TranslationID.Language_Name));
            localization.Language = Language.CHS;
            Assert.Equal("zh-CN", localization.CurrentCulture.Name);
            Assert.Equal("商店还没有准备好，请稍后再试。", localization.Get(TranslationID.Store_NotReady));
        }
        finally
        {
            localization.LanguageChanged -= counter;
        }
    }
}
