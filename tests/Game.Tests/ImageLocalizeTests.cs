/*
 * Checks that ImageLocalize loads its Image sprite from Localization/<language>/<spriteName> and
 * swaps it when the language changes. With a name that has no sprite, it keeps the one already
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ImageLocalizeTests
{
    [Fact]
    public void ShowsTheCurrentLanguagesSpriteAndKeepsItForAnUnknownName()
    {
        Engine.Reset();
        Localization.Instance.Language = Language.CHS;
        ImageLocalize localize = null;
        var go = TestScene.Build("Logo", o =>
        {
            localize = o.AddComponent<ImageLocalize>();
            localize.spriteName = "Logo";
        });
        Engine.Step(0.02f);
        var image = go.GetComponent<Image>();
        Assert.Same(Resources.Load<Sprite>("Localization/CHS/Logo"), image.sprite);

        Localization.Instance.Language = Language.ENU;
        // No frame is stepped between the language change and the check, so the swap happens on
        // the change itself.
        Assert.Same(Resources.Load<Sprite>("Localization/ENU/Logo"), image.sprite);

        localize.spriteName = "NoSuchSprite";
        Localization.Instance.Language = Language.CHS;
        // With an unknown name, switching to CHS leaves the ENU sprite in place rather than
        // clearing it.
        Assert.Same(Resources.Load<Sprite>("Localization/ENU/Logo"), image.sprite);
        Object.Destroy(go);
        Engine.Step(0.02f);
    }
}
