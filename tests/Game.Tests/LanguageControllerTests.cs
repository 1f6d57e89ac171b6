/*
 * Checks that LanguageController steps through its languages array from the current language,
 * wrapping at both ends, and that it registers itself as Instance.
 */
using UnityEngine;
using Xunit;

public class LanguageControllerTests
{
    [Fact]
    public void StepsThroughItsLanguagesBothWaysFromTheCurrentOne()
    {
        Engine.Reset();
        LanguageController controller = null;
        TestScene.Build("Languages", go =>
        {
            controller = go.AddComponent<LanguageController>();
            controller.languages = new[] { Language.CHS, Language.ENU, Language.JPN };
        });
        Localization.Instance.Language = Language.ENU;

        Assert.Same(controller, LanguageController.Instance);
        // Starting from ENU at index 1: +1 gives index 2, JPN. -1 gives index 0, CHS. +2 gives
        // index 3, which wraps to 0, CHS.
        Assert.Equal(Language.JPN, controller.GetNextLanguage(1));
        Assert.Equal(Language.CHS, controller.GetNextLanguage(-1));
        Assert.Equal(Language.CHS, controller.GetNextLanguage(2));
        // An unlisted current language steps from the first entry.
        Localization.Instance.Language = Language.FRA;
        // FRA is not listed, so stepping starts from index 0: 0 + 1 = 1, ENU.
        Assert.Equal(Language.ENU, controller.GetNextLanguage(1));
    }
}
